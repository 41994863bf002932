/*
 * Deletes any spawned arrow or ruin that stays inside this trigger, matched by the names areaArrow
 * assigns.
 */
using UnityEngine;
[System.Serializable]
public class deleteOnPath : MonoBehaviour
{
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void OnTriggerStay ( Collider other )
    {
        if((other.gameObject.name) == "arrow" || (other.gameObject.name) == "ruin") Destroy(other.gameObject);
    }

}
