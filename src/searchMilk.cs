/*
 * Runs one of three search spots. While the player stands in this trigger and aims at its first
 * child, an E prompt appears, and Interact marks the spot searched and starts its one-time
 * animation with a single sound. The static nowCollider, nowColliderChild and target fields are
 * shared by every instance, so the last trigger entered decides which animation starts. Once all
 * three spots are searched, a black-screen message shows and a door opens three seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class searchMilk : MonoBehaviour {
	public Text adviceText;
	public bool searched;
    public static object nowCollider;
    public static object nowColliderChild;
	public bool allow;
	public bool openCounterAble;
	public bool moveEraserAble;
	public bool moveBagAble;
	public float startEraserAngle;
	public static object target;
	public bool soundCounterPlayed;
	public bool soundEraserPlayed;
	public bool soundBagPlayed;

	public virtual void Awake() { startEraserAngle = GameObject.Find("eraserMove").transform.rotation.eulerAngles.y; }
	
	public virtual void Start() { adviceText.enabled = false; }

    public virtual void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "Player" && !searched) {
			nowCollider = gameObject.name; nowColliderChild = gameObject.transform.GetChild(0).gameObject.name;

			// nowCollider was just set to this name, so the test hinges on whether mainScript's
			// target equals the first child's name.
			if (RuntimeServices.EqualityOperator(gameObject.name, nowCollider) && RuntimeServices.EqualityOperator(target, nowColliderChild)) {
			adviceText.text = "E: SEARCH"; allow = true; adviceText.enabled = true;
		} else {
			allow = false;
			adviceText.enabled = false;
		}
		}
	}

    public virtual void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "Player") { adviceText.enabled = false; allow = false; }
	}

    public virtual void Update() {
		target = mainScript.target;

		if (Input.GetButtonDown("Interact") && allow && !searched) { adviceText.enabled = false; searched = true;
			// Checked after this spot's searched flag is set, so whichever spot is searched last
			// starts the sequence.
			if (GameObject.Find("deskEventCollider").gameObject.GetComponent<searchMilk>().searched &&
			GameObject.Find("counterEventCollider").gameObject.GetComponent<searchMilk>().searched &&
			GameObject.Find("shelfEventCollider").gameObject.GetComponent<searchMilk>().searched)
			Invoke("showBlack", 1); //All milk searched? If yes, go next.
			if (RuntimeServices.EqualityOperator(nowCollider, "counterEventCollider")) openCounterAble = true;
			if (RuntimeServices.EqualityOperator(nowCollider, "shelfEventCollider")) moveEraserAble = true;
			if (RuntimeServices.EqualityOperator(nowCollider, "deskEventCollider")) moveBagAble = true;
		}

		//Activate door
		if (openCounterAble)
		if (!(GameObject.Find("counterDoorOpen").transform.localPosition.x < -0.52f)) {
			// Moves the counter door two units per second along local -x until its local x drops
			// below -0.52.
			GameObject.Find("counterDoorOpen").transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime);
			playSoundCounter();
		}
		//Activate eraser
		if (moveEraserAble)
		if (!(GameObject.Find("eraserMove").transform.rotation.eulerAngles.y >= 34)) {
			// Turns at 70 degrees per second until the world Y euler angle reaches 34.
			GameObject.Find("eraserMove").transform.Rotate(0, Time.deltaTime * 70, 0);
			playSoundEraser();
		}
		//Activate bag
		if (moveBagAble)
		if (!(GameObject.Find("bagActiveSound").transform.rotation.eulerAngles.y >= 190)) {
			// Same turn rate as the eraser, stopping once the Y angle reaches 190.
			playSoundBag();
			GameObject.Find("bagActiveSound").transform.Rotate(0, Time.deltaTime * 70, 0);
		}
	}

    public virtual void showBlack() {
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I guess there is no milk.", 2.5f);
		Invoke("openDoor", 3);
	}

    public virtual void openDoor() { GameObject.Find("doorThatOpens").gameObject.GetComponent<doorOpen>().openDoor(); }

    /// <summary>
    /// Each played flag limits its sound to one play, though Update calls these every moving frame.
    /// </summary>
    public virtual void playSoundCounter() { if (!soundCounterPlayed) { GameObject.Find("counterDoorOpen").GetComponent<AudioSource>().Play(); soundCounterPlayed = true; } }

    public virtual void playSoundEraser() { if (!soundEraserPlayed) { GameObject.Find("eraserMove").GetComponent<AudioSource>().Play(); soundEraserPlayed = true; } }

    public virtual void playSoundBag() { if (!soundBagPlayed) { GameObject.Find("bagActiveSound").GetComponent<AudioSource>().Play(); soundBagPlayed = true; } }
}
