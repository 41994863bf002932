/*
 * Trigger zone that grants or revokes the player's access to the escape door: while the player
 * stays inside it enables escapeMilkDoor, and on leaving it clears both door flags and hides the
 * prompt, but only while its own ableInterract is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class escapeMilkOffice : MonoBehaviour {

	public bool ableInterract;

	public Text adviceText;

	void Start () {
	}

	void Update () {
	}

	public void OnTriggerStay(Collider other) {
		if(other.gameObject.name == "Player" && ableInterract)
			GameObject.Find("escapeDoorCollider").gameObject.GetComponent<escapeMilkDoor>().ableInterract = true;
	}

	public void OnTriggerExit(Collider other) {
		if(other.gameObject.name == "Player" && ableInterract) {
			var door = GameObject.Find("escapeDoorCollider").gameObject.GetComponent<escapeMilkDoor>();
			door.ableInterract = door.ableClose = false;
			adviceText.enabled = false;
		}
	}
}
