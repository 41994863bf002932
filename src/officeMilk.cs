/*
 * Lets the player take the milk after the fridge door's coroutine sets ableInterract. Aiming at it
 * within 1.15 units shows a take prompt. Interact plays a sound, sets signalFromMilk on the fridge
 * door and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class officeMilk : MonoBehaviour {

	public float distance;

	public UnityEngine.UI.Text adviceText;
	
	public object target;

	public bool ableInterract;

	public bool ableTake;
	
	
	public void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
	}
	
	
	public void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if (Equals(target, this.gameObject.name) && distance <= 1.15f && ableInterract == true) {
			ableTake = true;
			adviceText.text = "E: TAKE";
			adviceText.enabled = true;
		} else {
			if (target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null
			|| distance > 1.15f && Equals(target, this.gameObject.name)) {
				ableTake = false;
				adviceText.enabled = false;
			}
		}
		if (Input.GetButtonDown("Interact") && ableTake == true) {
			ableTake = false;
			take();
		}
	}

	public void take () {
		GameObject.Find("officeMilkSound").gameObject.GetComponent<AudioSource>().Play();
		GameObject.Find("fridgeDoor").gameObject.GetComponent<officeFridgeDoor>().signalFromMilk = true;
		// The ending runs as a coroutine on the fridge door, so destroying the milk does not stop
		// it.
		Destroy(this.gameObject);
	}
}
