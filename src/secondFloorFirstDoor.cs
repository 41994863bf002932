/*
 * Guards the first second-floor door the same way as secondFloorDoor: the trigger and aim check
 * set the prompt and allow, and Interact opens the door once gotKeys, which this class only reads,
 * is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class secondFloorFirstDoor : MonoBehaviour {
	public object allow;
	public bool opened;
	public bool gotKeys;
	public bool shownMes;
	public static object target;
    public static object nowCollider;
    public static object nowColliderChild;
    public bool f;
	public Text adviceText;

    public secondFloorFirstDoor() { f = true; }

    public virtual void Start() {}

    public virtual void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "Player" && !opened) {
			nowCollider = gameObject.name; nowColliderChild = gameObject.transform.GetChild(0).gameObject.name;

			if (RuntimeServices.EqualityOperator(gameObject.name, nowCollider) && RuntimeServices.EqualityOperator(target, nowColliderChild)) {
			adviceText.text = "E: OPEN";
			// allow is set whatever f is; f only decides whether the prompt is shown.
			if (f) adviceText.enabled = true; allow = true;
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

		if (Input.GetButtonDown("Interact")) {
			if (RuntimeServices.EqualityOperator(allow, true))
				if (!opened)
				if (!gotKeys) {
					// Without keys a press only hides the prompt; f stays cleared until hideAdvice
					// sets it again.
					adviceText.enabled = false;
					f = false;
				}
			if (RuntimeServices.EqualityOperator(allow, true))
				if (!opened)
				if (gotKeys) {
					// opened also makes OnTriggerStay ignore the player afterwards.
					GameObject.Find("doorSecondFloorFirstActive").gameObject.GetComponent<doorOpen>().openDoor();
					adviceText.enabled = false;
					opened = true;
				}
		}
	}

    public virtual void hideAdvice() { f = true; }
}
