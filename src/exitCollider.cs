/*
 * When the Player first crosses this trigger, every path piece is cleared except the current one
 * and the pieces it spawned. The piece's exit triggers are locked, and the medRoom teleport point
 * is moved onto the current piece.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class exitCollider : MonoBehaviour
{
    public      bool    activated = false;
    public      GameObject      teleported;

    public virtual void Start ()
    {
        teleported = (GameObject.Find("teleport_medRoom").gameObject);
    }

    public virtual void Update ()
    {
    }

    public virtual void OnTriggerEnter ( Collider other )
    {
    if((other.gameObject.name) == "Player" && !activated)
        {
            System.Collections.IEnumerator tmp_iterator1 = UnityRuntimeServices.GetEnumerator(GameObject.Find("allPieces").gameObject.transform);
            while (tmp_iterator1.MoveNext())
            {
                UnityEngine.Transform a = (UnityEngine.Transform)tmp_iterator1.Current;
                // The kept names are the parent piece and the parent's name plus Child, which is
                // what create_element names the pieces spawned from it.
                if (((a.name) != (gameObject.transform.parent.name)) && ((a.name) != ((gameObject.transform.parent.name) + ("Child"))))
                {
                    Object.Destroy(a.gameObject);
                }
            }

            System.Collections.IEnumerator tmp_iterator2 = UnityRuntimeServices.GetEnumerator(gameObject.transform.parent.gameObject.transform);
            while (tmp_iterator2.MoveNext())
            {
                UnityEngine.Transform b = (UnityEngine.Transform)tmp_iterator2.Current;
                if(b.name == "exitCollider") {
                    ((exitCollider)b.GetComponent(typeof(exitCollider))).activated = true;
                }
            }

            // Parenting first places the teleport point in the piece's local space, at the inverse
            // of the offset pieces_count gives start pieces. Moving it back under medRoom keeps
            // that world pose.
            teleported.transform.parent = gameObject.transform.parent.transform;
            teleported.transform.localPosition = new Vector3(13.9f,0,4.67f);
            var rotation = teleported.transform.localRotation;
            rotation.y = 0;
            teleported.transform.localRotation = rotation;
            teleported.transform.parent = (GameObject.Find("medRoom").gameObject.transform);
        }
    }

}
