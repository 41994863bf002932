/*
 * Lets the player take this object when they are close and aiming at it, using the same distance,
 * aim and prompt checks as lampOff but with the text "F: TAKE". On use, take hides and sounds the
 * object, then after half a second snaps closeDoor to a fixed pose and destroys wanderZone. It
 * then blacks out the screen, freezes movement and shows a timed run of lines through
 * mainScript.showBlackText. At the end it restores the screen, crosshair and movement and sets
 * lampOff.ableOpen on lampObj, which unlocks the lamp's sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class takeMilk : MonoBehaviour
{
	public float distance;

	public Collider targetObj;

	public bool allowUse;

	public Text adviceText;

	/// <summary>
	/// Defaults to false, so the prompt stays hidden until this is set. It is cleared on use so
	/// take starts only once.
	/// </summary>
	public bool ableOpen;

	/// <summary>
	/// The reach in world units, 1.5 by default. The check is inclusive.
	/// </summary>
	public float pushDestance;

	public bool isLinePart;

	public GameObject closeDoor;

	public GameObject blackScreen;

	public GameObject crosshair;

	public GameObject player;

	public GameObject wanderZone;

	public GameObject lampObj;

	public takeMilk()
	{
		pushDestance = 1.5f;
	}

	public virtual void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		player = GameObject.Find("Player").gameObject;
		blackScreen = GameObject.Find("blackScreen").gameObject;
		crosshair = GameObject.Find("Crosshair").gameObject;
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		targetObj = (Collider)((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).targetObj;
		// Example: at distance 1.5, aimed at this collider and with ableOpen true, the prompt
		// shows and use is allowed.
		if (!(distance > pushDestance) && targetObj == gameObject.GetComponent<Collider>() && ableOpen)
		{
			adviceText.text = "F: TAKE";
			adviceText.enabled = true;
			allowUse = true;
		}
		else if (targetObj == null || ((attributes)targetObj.GetComponent(typeof(attributes))) == null || (!(distance <= pushDestance) && targetObj == gameObject.GetComponent<Collider>()))
		{
			// Hidden when nothing is aimed at, when the target lacks attributes, or when this
			// object is aimed at but out of reach. Other targets leave the prompt unchanged.
			adviceText.enabled = false;
			allowUse = false;
		}
		// Flags are cleared before the coroutine starts, so repeated presses cannot start a second
		// run.
		if (Input.GetButtonDown("InteractF") && allowUse)
		{
			ableOpen = false;
			allowUse = false;
			adviceText.enabled = false;
			StartCoroutine(take());
		}
	}

	/// <summary>
	/// The total run is 0.5 seconds plus 50 seconds of waits, which is 50.5 seconds, before control
	/// returns.
	/// </summary>
	public virtual IEnumerator take()
	{
		// Only the renderer is turned off, so the object stays active and this coroutine keeps
		// running.
		gameObject.GetComponent<Renderer>().enabled = false;
		gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		// The animator is disabled before the pose is written, so an active Animator on closeDoor
		// cannot overwrite the new position and rotation.
		closeDoor.gameObject.GetComponent<Animator>().enabled = false;
		closeDoor.gameObject.transform.localPosition = new Vector3(-0.395f, 0.27f, 0.15f);
		closeDoor.gameObject.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		UnityEngine.Object.Destroy(wanderZone.gameObject);
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("Finally.", 5f);
		// Each wait is one second longer than the matching showBlackText duration, here 5 and 6,
		// which leaves a gap between lines.
		yield return new WaitForSeconds(6f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("I can ask myself a\nbunch of questions:", 5f);
		yield return new WaitForSeconds(6f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("Was it worth it? ", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("Do I understand life\ndifferently now?", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("Well", 3f);
		yield return new WaitForSeconds(4f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("I don't know", 5f);
		yield return new WaitForSeconds(6f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("But what I know is...", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("I feel calm.", 5f);
		yield return new WaitForSeconds(6f);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("And I need some rest.", 5f);
		yield return new WaitForSeconds(6f);
		// Undoes the blackout, crosshair and movement lock set earlier, then unlocks the lamp;
		// lampObj must carry a lampOff.
		blackScreen.GetComponent<Image>().enabled = false;
		crosshair.active = true;
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).disableMovement(true);
		((lampOff)lampObj.gameObject.GetComponent(typeof(lampOff))).ableOpen = true;
	}

	public virtual void Main()
	{
	}
}
