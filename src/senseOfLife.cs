/*
 * Tracks whether the object named Player is inside this trigger; checkInZone reports the flag that
 * is set on stay and cleared on exit.
 */
using UnityEngine;

public class senseOfLife : MonoBehaviour {
	public bool inZone;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerStay(Collider other){
		if(other.gameObject.name == "Player"){
			inZone = true;
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.name == "Player"){
			inZone = false;
		}
	}

	public bool checkInZone () {
		return inZone;
	}

}
