/*
 * Plays the office scene's opening as one Start coroutine. It runs the desk time-lapse, and after
 * 44 seconds it freezes every time-lapse animator and flag, turns on the lights and shows a
 * lunch-break caption. Six seconds later it hands view and walking control back to the player, and
 * one second after that it opens the office door.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

[System.Serializable]
public class office : MonoBehaviour {

	public FirstPersonController controller;

	public GameObject lights;

	public GameObject classroom;


	public IEnumerator Start () {
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		GameObject.Find("officeDesk").gameObject.GetComponent<Animator>().Play("timelapsDesk");
		yield return new WaitForSeconds(44);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("It's lunch break.", 2);
		Vector3 angles = GameObject.Find("classLight").gameObject.transform.eulerAngles;
		// Pins classLight at a fixed yaw before its Animator is switched off, so the light keeps
		// that pose.
		angles.y = -196;
		GameObject.Find("classLight").gameObject.transform.eulerAngles = angles;
		GameObject.Find("classLight").gameObject.GetComponent<Animator>().enabled = false;
		GameObject.Find("mainLight").gameObject.GetComponent<Animator>().enabled = false;
		GameObject.Find("officeDesk").gameObject.GetComponent<Animator>().enabled = false;
		GameObject.Find("clock1").gameObject.GetComponent<clockRotation>().ableTimeLaps = false;
		GameObject.Find("computerMonitor").gameObject.GetComponent<computerTimeLaps>().ableLaps = false;
		lights.active = true;
		yield return new WaitForSeconds(6);
		// Mouse look takes its starting rotations from the current Player and FirstPersonCharacter
		// transforms, so the view continues from the animated pose.
		controller.m_MouseLook.Init(GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
		controller.noRotateView = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(true);
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = false;
		GameObject.Find("Player").gameObject.GetComponent<UnityEngine.CharacterController>().enabled = true;
		controller.m_WalkSpeed = 4;
		yield return new WaitForSeconds(1);
		GameObject.Find("OfficeDoor").gameObject.GetComponent<Animator>().Play("officeDoor");
	}

	public void Update () {

	}
}
