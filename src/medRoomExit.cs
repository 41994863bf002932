/*
 * Opens this exit when the player presses Interact while close to it and aiming at it, and shows
 * an E: EXIT hint meanwhile. Update reads the player's target from mainScript each frame. On a
 * press, ableOpen chooses between open, which starts the bus's late coroutine, and openSkip, which
 * only disables the blockers. res then runs the player's upScale before switching ScaleSystemOn
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class medRoomExit : MonoBehaviour
{
    public      float           distance;
    public      Text            adviceText;
    public      object          target;
    public      bool            allowOpen = false;
    public      bool            opened = false;
    public      bool            ableOpen;

    public      GameObject      objectsLate;

    public virtual void Start ()
    {
        adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
        ((busMainScript)GameObject.Find("bus").gameObject.GetComponent(typeof(busMainScript))).defaultopenDoors();
    }

    public virtual void Update ()
    {
        distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
        target = (mainScript.target);
        // The range is 1.4 world units between the player's position and this object's position,
        // and the target must carry this object's name.
        if ( distance <= 1.4f && target != null && (GameObject.Find((string)target).gameObject.name) == (gameObject.name) && !opened )
        {
            adviceText.text = "E: EXIT";
            adviceText.enabled = true;
            allowOpen = true;
        }
        else
        {
            // Outside range the hint is hidden only when there is no target, the target has no
            // attributes component, or the target is this object. A different target with
            // attributes leaves the hint as it is.
            if(target == null || (((attributes)GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)))) == null || (GameObject.Find((string)target).gameObject.name) == (gameObject.name))
            {
                adviceText.enabled = false;
                allowOpen = false;
            }
        }

        if(Input.GetButtonDown ("Interact") && !opened && allowOpen)
        {
            // Both branches set opened, so a later press does nothing.
            if(ableOpen) open();
            else openSkip();
            adviceText.enabled = false;
            StartCoroutine(res());
        }
    }

    public virtual void open ()
    {
        opened = true;
        objectsLate.active = true;
        gameObject.GetComponent<AudioSource>().Play(0UL);
        gameObject.GetComponent<Animator>().Play("medRoomOpen", 0, 0);
        // lateBlockers are reparented under bus rather than disabled as in openSkip.
        GameObject.Find("lateBlockers").gameObject.transform.parent = (GameObject.Find("bus").gameObject.transform);
        StartCoroutine(((busMainScript)GameObject.Find("bus").gameObject.GetComponent(typeof(busMainScript))).late());
        GameObject.Find("arrowBus2").gameObject.active = false;
    }

    public virtual void openSkip ()
    {
        opened = true;
        gameObject.GetComponent<AudioSource>().Play();
        gameObject.GetComponent<Animator>().Play("medRoomOpen");
        GameObject.Find("lateBlockers").gameObject.active = false;
    }

    public virtual void close ()
    {
        gameObject.GetComponent<AudioSource>().Play();
        gameObject.GetComponent<Animator>().Play("medRoomClose");
    }
    public virtual IEnumerator res ()
    {
        StartCoroutine(((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).upScale());
        yield return new WaitForSeconds(3.5f);
        ((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).ScaleSystemOn = false;
    }

}
