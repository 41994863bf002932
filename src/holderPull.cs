using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using System;

[System.Serializable]
public class holderPull : MonoBehaviour {
	/// <summary>
	/// Refreshed every frame from the Player's mainScript and compared with this object's own
	/// collider to decide whether the prompt and use are allowed.
	/// </summary>
	public Collider targetObj;
	public float distance;
	public bool isHolding;
	public float useDistance;
	public bool allowUse;
	public Text adviceText;
	/// <summary>
	/// Makes the very first hold call start the animation at time 0, whatever normalized time the
	/// Animator reports before anything has played.
	/// </summary>
	public bool firstPull = true;
	/// <summary>
	/// True when no release is pending. Pressing sets it false, so looking away triggers exactly
	/// one release per press.
	/// </summary>
	public bool unHold = true;

	public virtual void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();

	}

	public virtual void Update () {




		targetObj = (Collider) ((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).targetObj;

		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		// Shows the prompt only when this object is targeted, within useDistance and not already
		// held.
		if (targetObj == gameObject.GetComponent<Collider>() && (!(distance > useDistance) && !isHolding)) {
			adviceText.text = "HOLD E: USE";
			adviceText.enabled = true;
			allowUse = true;
		} else if (targetObj != null && ((attributes) targetObj.GetComponent(typeof(attributes))) != null && (!(distance <= useDistance) && targetObj == gameObject.GetComponent<Collider>()))
			adviceText.enabled = false;

		// Looking away clears allowUse. If a press is still active, it plays the reverse animation
		// and resets state once.
		if (targetObj != gameObject.GetComponent<Collider>()) {
			allowUse = false;		
			if (!unHold) {
				hold(false);
				isHolding = false;
				unHold = true;
			}
		}

		// Clearing allowUse means another press needs the prompt conditions to hold again on a
		// later frame.
		if (Input.GetButtonDown("Interact") && allowUse) {
			adviceText.enabled = false;
			isHolding = true;
			allowUse = false;
			hold(true);

			unHold = false;
		}

		if (Input.GetButtonUp("Interact") && isHolding) {
			hold(false);
			isHolding = false;
		}


	}

	/// <summary>
	/// Replays the "hold" state from the current normalized time, forward with "mult" 1 or backward
	/// with "mult" -1, so a release reverses from wherever the pull reached. For example, a
	/// finished pull reporting 1.4 is clamped to 1 before reversing.
	/// </summary>
	public virtual void hold(bool state) {
		float t;
		t = gameObject.GetComponent<Animator>()
			.GetCurrentAnimatorStateInfo(0).normalizedTime;
		if (firstPull) {
			t = 0;
			firstPull = false;
		}
		
		if (state) {
			gameObject.GetComponent<AudioSource>().Play();
			gameObject.GetComponent<Animator>().SetFloat("mult", 1);

			if (t < 0)
				t = 0;
			gameObject.GetComponent<Animator>().Play("hold", 0, t);
		} else {
			gameObject.GetComponent<Animator>().SetFloat("mult", -1);
			
			if (t > 1)
				t = 1;
			
			gameObject.GetComponent<Animator>().Play("hold", 0, t);
		}
	}
}

[System.Serializable]
public class switcherList : MonoBehaviour {
	public GameObject[] switchers;

	public virtual void Start () {
	}

	public virtual void Update () {
	}
}

[System.Serializable]
public class ladder : MonoBehaviour {
	public Collider targetObj;
	public bool ableUse;
	public GameObject player;
	public GameObject meshObj;
	public UnityStandardAssets.Characters.FirstPerson.FirstPersonController
		controller;
	public bool skiped;

	public virtual void Start () {
		player = GameObject.Find("Player").gameObject;
		controller = GameObject.Find("Player").gameObject
			.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
		skiped = ((diskReader) GameObject.Find("FloppyDrive").gameObject.GetComponent(typeof(diskReader))).skiped;
	}

	public virtual void Update () {
		targetObj = (Collider) ((mainScript) player.gameObject.GetComponent(typeof(mainScript))).targetObj;

		// While Vertical is held with a positive axis, gravity and ground stick are zeroed and the
		// player rises 2 units per second.
		if (Input.GetButton("Vertical") && ableUse) {
			if (!(Input.GetAxis("Vertical") <= 0)) {
				controller.m_GravityMultiplier = 0;
				controller.m_StickToGroundForce = 0;
				player.gameObject.transform.Translate(Vector3.up * Time.deltaTime * 2);
			}
		}

	}

	public virtual void OnTriggerStay (Collider other) {
		// ableUse is only set here, never cleared on stay, so it remains true until the player
		// leaves the trigger.
		if (other.gameObject.name == "Player" && ((diskReader) GameObject.Find("FloppyDrive").gameObject.GetComponent(typeof(diskReader))).skiped && targetObj == meshObj.gameObject.GetComponent<Collider>())
			ableUse = true;
	}

	public virtual void OnTriggerExit (Collider other) {
		if (other.gameObject.name == "Player") {
			ableUse = false;
			// Restores gravity multiplier 2 and stick force 10 after climbing.
			controller.m_GravityMultiplier = 2;
			controller.m_StickToGroundForce = 10;
		}
	}
}
