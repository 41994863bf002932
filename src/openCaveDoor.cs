/*
 * Opens the door while the object named Player is inside this trigger and closes it when Player
 * leaves, by setting the Animator's doorIsClosed flag.
 */
using UnityEngine;

public class openCaveDoor : MonoBehaviour {
	public bool doorIsClosed;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "Player"){
			doorIsClosed = false;
			gameObject.GetComponent<Animator>().SetBool("doorIsClosed", doorIsClosed);
		}
	}
	void OnTriggerExit (Collider other) {
		if(other.gameObject.name == "Player"){
			doorIsClosed = true;
			gameObject.GetComponent<Animator>().SetBool("doorIsClosed", doorIsClosed);
		}
	}
}
