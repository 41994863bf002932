/*
 * Lets the player open a door within 2.3 units by pressing Interact once, then turns the door
 * named in nowDoor about its z axis at 100 degrees per second each frame. It stops when the
 * rotation quaternion's z component reaches -0.5, or +0.5 for "Door_Lib", which turns the other
 * way. opened stays true afterwards, so the prompt never returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[Serializable]
public class cinemaExitDoor : MonoBehaviour 
{
		public bool ableOpen;
		public bool opened;
		public Text adviceText;
		public bool openDoor;
		public bool openLibDoor;
		public object target;
		public float distance;
		public bool doorIsClosed;
		public object nowDoor;

		public virtual void  Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
    public virtual void  Update() {
        distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
        target = mainScript.target;
        if (object.Equals(target, gameObject.name) && !opened && distance <= 2.3f) {
            adviceText.text = "E: OPEN";
            adviceText.enabled = true;
            ableOpen = true;
        }
        else if (target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 2.3f && object.Equals(target, gameObject.name)) {
            ableOpen = false;
            adviceText.enabled = false;
        }
        if (Input.GetButtonDown("Interact") && ableOpen && !opened) {
            adviceText.enabled = false;
            opened = true;
            // The door is found again by this stored name every frame, so the object must keep
            // that name while it turns.
            nowDoor = target;
            GameObject.Find((string)nowDoor).gameObject.GetComponent<AudioSource>().Play();
            if (object.Equals(nowDoor, "Door_Lib"))
                openLibDoor = true;
            else
                openDoor = true;
        }
        if (openDoor)
            if (GameObject.Find((string)nowDoor).gameObject.transform.rotation.z > -0.5f)
                GameObject.Find((string)nowDoor).gameObject.transform.Rotate(0, 0, Time.deltaTime * -100);
        if (openDoor && GameObject.Find((string)nowDoor).gameObject.transform.rotation.z <= -0.5f) {
            // doorIsClosed marks that the swing has finished.
            doorIsClosed = true;
            openDoor = false;
        }
        if (openLibDoor)
            if (GameObject.Find((string)nowDoor).gameObject.transform.rotation.z < 0.5f)
                GameObject.Find((string)nowDoor).gameObject.transform.Rotate(0, 0, Time.deltaTime * 100);
        if (openLibDoor && GameObject.Find((string)nowDoor).gameObject.transform.rotation.z >= 0.5f) {
            doorIsClosed = true;
            openLibDoor = false;
        }
    }
}
