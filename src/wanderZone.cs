/*
 * Runs a wandering sequence in which the distance the player walks triggers drops of a phone and a
 * mailbox. wandering resets the distance and starts tracking it. Update adds each frame's movement
 * and, once the total reaches triggerDistance with no stage active, runs the current dropStage and
 * advances it. Each drop sets inStage, so the next stage waits until inStage is cleared. Other
 * methods teleport the player through mainScript.teleport after turning off its
 * CharacterController, and lastDialog with test plays a timed closing dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

public class wanderZone : MonoBehaviour {
	
	public GameObject iphoneObj, mailBox, workingPlace, departamentLine;
	public FirstPersonController controller;
	public int movingTime;
	public GameObject player;
	public bool ableCheck;
	public Vector3 lastPosition;
	public float distance;
	public int dropStage = 1;
	public bool inStage;
	public float triggerDistance;
	public bool isDevTest = false;
	public bool firstSay = true;
	public GameObject blackScreen, crosshair, lastRoom;
	
	/// <summary>
	/// The volume rises by 0.001 every 0.01 seconds up to 0.02. From zero that takes about 20
	/// steps, and the player and UI references stay unset until the fade ends.
	/// </summary>
	IEnumerator Start () {
		gameObject.transform.localPosition = new Vector3(464.6f, 0.0f, 27);
		while (gameObject.GetComponent<AudioSource>().volume < 0.02f) {
			gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume + 0.001f;
			yield return new WaitForSeconds(0.01f);
		}
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		player = GameObject.Find("Player").gameObject;
		blackScreen = GameObject.Find("blackScreen").gameObject;
		crosshair = GameObject.Find("Crosshair").gameObject;
	}
	
	void Update () {
		if (ableCheck == true) {
			// Adds path length, not straight-line displacement: walking 3 units out and 3 back
			// adds 6.
			distance = distance + Vector3.Distance(player.transform.position, lastPosition);
			lastPosition = player.transform.position;
		}
		
		// distance is reset only in wandering, so once inStage clears, the next stage fires at
		// once if the total is still high enough.
		if (distance >= triggerDistance && inStage != true) {
			// After stage 4, dropStage is 5, no case matches, and nothing more drops.
			switch (dropStage) {
				case 1:
					StartCoroutine(dropPhone());
					dropStage++;
				break;
				
				case 2:
					dropMailBox();
					dropStage++;
				break;
				
				case 3:
					// Stages three and four change the phone's dropNum before dropping it again.
					iphoneObj.gameObject.GetComponent<iphone>().dropNum = 2.5f;
					StartCoroutine(dropPhone());
					dropStage++;
				break;
				
				case 4:
					iphoneObj.gameObject.GetComponent<iphone>().dropNum = 3.5f;
					StartCoroutine(dropPhone());
					dropStage++;
				break;
			}
		}
	}
	
	public IEnumerator dropPhone () {
		inStage = true;
		iphoneObj.gameObject.GetComponent<iphone>().drop();
		yield return new WaitForSeconds(1);
		// Plays the phone's second AudioSource one second after the drop, so the component order
		// decides which sound plays.
		iphoneObj.gameObject.GetComponents<AudioSource>()[1].Play();
	}
	
	public void dropMailBox () {
		inStage = true;
		StartCoroutine(mailBox.gameObject.GetComponent<mailBoxDrop>().drop());
	}
	
	public void workTeleport () {
		this.workingPlace.active = true;
		// The CharacterController is turned off before teleport is called.
		GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().teleport(this.workingPlace.gameObject, new Vector3(-1.35f, 2.28f, -0.04f), new Vector3(0, 0, 0));
	}
	
	public void departamentTeleport () {
		departamentLine.active = true;
		// The clock sound starts only while the first monitorLine's visitStage is 0.
		if (departamentLine.gameObject.transform.GetChild(0).gameObject.GetComponent<monitorLine>().visitStage == 0) 
			GameObject.Find("clockTicking").gameObject.GetComponent<clockSound>().startSound();
		GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().teleport(departamentLine.gameObject, new Vector3(0, 1.25f, -6.42f), new Vector3(0, 180, 0));
	}
	
	public void phoneFixed (float num) {
		iphoneObj.gameObject.transform.localPosition = new Vector3(-500, 1.9f, 502);
		iphoneObj.gameObject.GetComponent<iphone>().rotate();
		iphoneObj.gameObject.GetComponent<iphone>().clearScreen();
		StartCoroutine(iphoneObj.gameObject.GetComponent<iphone>().getAnswer(num));
		
		
	}
	
	public void lastDialog () {
		GameObject.Find("clockTicking").gameObject.GetComponent<clockSound>().stopSound();
		iphoneObj.gameObject.transform.localPosition = new Vector3(-500, 1.9f, 502);
		iphoneObj.gameObject.GetComponent<iphone>().clearScreen();
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I think I got lost", 3);
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		// test removes the black screen and restores the crosshair 5 seconds later (1.5 + 2 +
		// 1.5).
		StartCoroutine(test());
	}
	
	public IEnumerator test () {
		yield return new WaitForSeconds(1.5f);
		gameObject.GetComponent<AudioSource>().volume = 0.02f;
		gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("in the routine.", 3);
		yield return new WaitForSeconds(1.5f);
		blackScreen.GetComponent<Image>().enabled = false;
		crosshair.active = true;
		// Turns the CharacterController back on after the teleport methods turned it off.
		GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = true;
		yield return new WaitForSeconds(3.5f);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I need to change everything", 3);
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(iphoneObj.gameObject.GetComponent<iphone>().getAnswer(7.5f));
	}
	
	public void wandering () {
		// firstSay makes the spoken line and the reparenting in say happen only on the first call.
		if (firstSay == true) {
			StartCoroutine(say());
			firstSay = false;
		}
			
		ableCheck = true;
		// Starts from the player's current position, so the first Update adds no jump from an
		// older lastPosition.
		lastPosition = player.transform.position;
		distance = 0;
	}
	
	public IEnumerator say () {
		yield return new WaitForSeconds(3);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I guess you shouldn't\ntrust road radio.", 2.5f);
		// Parents the Player to this object's parent and then moves that parent, which carries the
		// player to the new position.
		GameObject.Find("Player").gameObject.transform.parent = gameObject.transform.parent.gameObject.transform;
		gameObject.transform.parent.gameObject.transform.position = new Vector3(87.34993f, 3.031443f, -8.300543f);
	}
	
	public void endPart () {
		gameObject.GetComponent<AudioSource>().volume = 0.02f;
		gameObject.GetComponent<AudioSource>().Play();
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().teleport(gameObject, new Vector3(-496.24f, 0.7f, 476.97f), new Vector3(0, 180, 0));
		// Detaches the Player from the parent set in say, after the teleport.
		GameObject.Find("Player").gameObject.transform.parent = null;
		lastRoom.active = true;
	}
}
