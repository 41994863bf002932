/*
 * Lets the player switch this object off when they are close and aiming at it, then plays a
 * closing sequence and restarts the scene. Update runs every frame: it measures the distance to
 * Player, reads the aimed collider from the player's mainScript, and shows or hides the shared
 * "advice" prompt. A press of InteractF while allowed starts turnOff. turnOff writes a save flag,
 * blacks out the screen, freezes movement and queues three lastWords text fades before reloading
 * the level. The prompt stays hidden until ableOpen is set, which takeMilk.take does at the end of
 * its sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class lampOff : MonoBehaviour
{
	public float distance;

	public Collider targetObj;

	public bool allowUse;

	public Text adviceText;

	/// <summary>
	/// Gates the prompt and defaults to false. It is cleared on use so the sequence can start only
	/// once per scene load.
	/// </summary>
	public bool ableOpen;

	/// <summary>
	/// The reach in world units, 1.5 by default. The check is inclusive, so a distance of exactly
	/// 1.5 still shows the prompt.
	/// </summary>
	public float pushDestance;

	public bool isLinePart;

	public GameObject closeDoor;

	public GameObject blackScreen;

	public GameObject crosshair;

	public GameObject player;

	public Text blackText;

	public lampOff()
	{
		pushDestance = 1.5f;
	}

	public virtual void Start()
	{
		// These objects are found by name, so each must exist in the scene when Start runs.
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		blackText = GameObject.Find("blackText").gameObject.GetComponent<Text>();
		player = GameObject.Find("Player").gameObject;
		blackScreen = GameObject.Find("blackScreen").gameObject;
		crosshair = GameObject.Find("Crosshair").gameObject;
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		targetObj = (Collider)((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).targetObj;
		// Example: at distance 1.2, aimed at this collider and with ableOpen true, this branch
		// runs; at 1.6 it falls to the hide branch.
		if (!(distance > pushDestance) && targetObj == gameObject.GetComponent<Collider>() && ableOpen)
		{
			adviceText.text = "F: TURN OFF";
			adviceText.enabled = true;
			allowUse = true;
		}
		else if (targetObj == null || ((attributes)targetObj.GetComponent(typeof(attributes))) == null || (!(distance <= pushDestance) && targetObj == gameObject.GetComponent<Collider>()))
		{
			// The prompt is hidden when nothing is aimed at, when the aimed object has no
			// attributes component, or when this object is aimed at but out of reach. Aiming at
			// another object that has attributes leaves the prompt as it is.
			adviceText.enabled = false;
			allowUse = false;
		}
		// Both flags are cleared before the coroutine starts, so later frames can neither re-show
		// the prompt nor start the sequence again.
		if (Input.GetButtonDown("InteractF") && allowUse)
		{
			ableOpen = false;
			allowUse = false;
			adviceText.enabled = false;
			StartCoroutine(turnOff());
		}
	}

	/// <summary>
	/// The timeline is 6 + 4 + 10 + 10 + 15 seconds, so the level reloads 45 seconds after use;
	/// each lastWords line runs as its own coroutine.
	/// </summary>
	public virtual IEnumerator turnOff()
	{
		((saveSystem)GameObject.Find("Player").gameObject.GetComponent(typeof(saveSystem))).save("med_root_milk", "yes");
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).showBlackText("Katharsis.", 6f);
		yield return new WaitForSeconds(6f);
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		yield return new WaitForSeconds(4f);
		StartCoroutine(lastWords("Don't  stop."));
		yield return new WaitForSeconds(10f);
		StartCoroutine(lastWords("Don't let anything stop you."));
		yield return new WaitForSeconds(10f);
		StartCoroutine(lastWords("Every wish deserves to become true."));
		yield return new WaitForSeconds(15f);
		// Reloads the current scene by index, which resets every object in it.
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual IEnumerator lastWords(string text)
	{
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		((mainScript)player.gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		// Alpha is set to 0 before the text is enabled, so the text never appears at full opacity.
		Color color = blackText.color;
		color.a = 0f;
		blackText.color = color;
		blackText.enabled = true;
		blackText.text = text;
		// The fade takes about 100 steps of 0.01 alpha, each waiting at least 0.01 seconds.
		// Together with the 5-second hold, each line lasts at least 7 seconds.
		while (blackText.color.a < 1)
		{
			Color color2 = blackText.color;
			color2.a = blackText.color.a + 0.01f;
			blackText.color = color2;
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(5f);
		while (blackText.color.a > 0)
		{
			Color color4 = blackText.color;
			color4.a = blackText.color.a - 0.01f;
			blackText.color = color4;
			yield return new WaitForSeconds(0.01f);
		}
		blackText.enabled = false;
	}

	public virtual void Main()
	{
	}
}
