/*
 * The first time the Player enters this trigger, the parent's create_element runs createPiece, and
 * activated then blocks any repeat.
 */
using UnityEngine;
[System.Serializable]
public class enterCollider : MonoBehaviour
{
    public      bool    activated = false;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void OnTriggerEnter ( Collider other )
    {
        if((other.gameObject.name) == "Player" && !activated)
        {
            ((create_element)gameObject.transform.parent.gameObject.GetComponent(typeof(create_element))).createPiece();
            activated = true;
        }
    }

}
