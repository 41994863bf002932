/*
 * Guards the second-floor door. Without keys, the first Interact shows a black-screen message,
 * moves the keyed door and a key, disables both event keys, swaps the desk and blackboard texture,
 * shows the door plate and turns off the ending advice. With gotKeys set, which this class only
 * reads, Interact opens the door and saves start_keys, so saveSystem.isFirstTime then reports
 * "no".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class secondFloorDoor : MonoBehaviour {
	public Text adviceText;
	/// <summary>
	/// Holds a boxed bool and is compared to true through RuntimeServices.EqualityOperator.
	/// </summary>
	public object allow;
	public bool opened;
	public bool gotKeys;
	public bool shownMes;
	public static object target;
    public static object nowCollider;
    public static object nowColliderChild;
    /// <summary>
    /// Gates only the prompt's visibility: it is cleared while the message shows, and hideAdvice
    /// sets it again 2.5 seconds later.
    /// </summary>
    public bool f;
    public GameObject ableObject;
    public GameObject oldDesk2;
    public GameObject newDesk2;
    public Texture newBoardTexture;

    public secondFloorDoor() { f = true; }

    public virtual void Start() {}

    public virtual void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "Player" && !opened) {
			nowCollider = gameObject.name; nowColliderChild = gameObject.transform.GetChild(0).gameObject.name;

			if (RuntimeServices.EqualityOperator(gameObject.name, nowCollider) && RuntimeServices.EqualityOperator(target, nowColliderChild)) {
			adviceText.text = "E: OPEN";
			// Only the enable depends on f; allow is set regardless, so Interact still works while
			// the prompt is hidden.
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
			if (RuntimeServices.EqualityOperator(allow, true)) {
				if (!opened)
				if (!gotKeys)
				if (!shownMes) {
					//First things. Advice, black.
					adviceText.enabled = false;
					f = false;
					Invoke("hideAdvice", 2.5f);
					GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I forgot my universal keys.", 2.5f);
					
					//Make the door of second floor unvisible
					GameObject.Find("doorWithKeys").gameObject.transform.localPosition = new Vector3(
					0.5f,
					GameObject.Find("doorWithKeys").gameObject.transform.localPosition.y,
					GameObject.Find("doorWithKeys").gameObject.transform.localPosition.z);
					
					//Despawn the event keys and move second floor keys
					GameObject.Find("crosshairEventKey").gameObject.GetComponent<BoxCollider>().enabled = false;
					GameObject.Find("counterEventKey").gameObject.GetComponent<BoxCollider>().enabled = false;
					
					//Block the ending for a while
					GameObject.Find("deskEndingCollider").gameObject.GetComponent<deskCommonEnding>().ableAdvice = false;
					
					// Skips the key move once the key already sits at local x -0.0135.
					if (GameObject.Find("secondDoorKey").gameObject.transform.localPosition.x != -0.0135f) {
						GameObject.Find("crosshairEventKey").gameObject.GetComponent<BoxCollider>().enabled = false;
						GameObject.Find("counterEventKey").gameObject.GetComponent<BoxCollider>().enabled = false;
						GameObject.Find("secondDoorKey").gameObject.transform.localPosition = new Vector3(
						-0.0135f,
						GameObject.Find("secondDoorKey").gameObject.transform.localPosition.y,
						GameObject.Find("secondDoorKey").gameObject.transform.localPosition.z);
					}
					
					//Change desk on second floor
					oldDesk2.active = false;
					newDesk2.active = true;
					
					//Change blackboard text
					GameObject.Find("blackboard").gameObject.GetComponent<Renderer>().material.mainTexture = newBoardTexture;
					
					//Save
					shownMes = true;
					GameObject.Find("emptyDoorPlate").gameObject.GetComponent<Renderer>().enabled = true;
				}
				// Evaluated in the same press after the first block, so with keys the door opens
				// at once; without keys it is skipped.
				if (RuntimeServices.EqualityOperator(allow, true))
				if (!opened)
				if (gotKeys) {
					//Save it
					GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("start_keys", "yes");
					GameObject.Find("doorSecondFloorActive").gameObject.GetComponent<doorOpen>().openDoor();
					adviceText.enabled = false;
					opened = true;
				}
			}
		}
	}

    public virtual void hideAdvice() { f = true; }
}
