/*
 * Yes and No buttons of a clear-save window. Update enables them only while the parent window's x
 * scale is exactly 0.5, so clicks do nothing at any other scale. Yes clears the save through
 * saveSystem, fades the black screen and reloads "Menu" one second later; No plays the window's
 * exit animation and re-enables the main menu buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class clearWindowButton : MonoBehaviour {

	public GameObject saveSystemObj;
	public GameObject blackScreen;
	public bool ableuse;

	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Exact float comparison: the scale must be 0.5 itself, not merely near it.
		if (gameObject.transform.parent.gameObject.transform.localScale.x == 0.5f)
			ableuse = true;
		else
			ableuse = false;
	}

	/// <summary>
	/// Each call flips the scale between 1 and 1.1 on x and y; the sound plays only when growing.
	/// </summary>
	public void hover () {
		if (gameObject.transform.localScale == new Vector3 (1, 1, 1)) {
			gameObject.GetComponent<AudioSource> ().Play ();
			gameObject.transform.localScale = new Vector3 (1.1f, 1.1f, 1.0f);
		} else
			gameObject.transform.localScale = new Vector3 (1, 1, 1);
	}

	public void pushYes () {
		if (ableuse) {
			(saveSystemObj.gameObject.GetComponent (typeof(saveSystem)) as saveSystem).clear ();
			(blackScreen.gameObject.GetComponent<Animator> ()).enabled = true;
			blackScreen.gameObject.GetComponent<Animator> ().SetTrigger ("smooth");
			// The one-second wait leaves time for the fade before the menu reloads.
			StartCoroutine (reload ());
		}
	}



	public void pushNo () {
		if (ableuse) {
			// Sets ableInterract back to true on seven components across four menu buttons so they
			// react to input again.
			gameObject.transform.parent.gameObject.GetComponent<Animator> ().Play ("clearWindowOut");
			(GameObject.Find ("ButtonCredits").gameObject.GetComponent (typeof(pushMenuCredits)) as pushMenuCredits).ableInterract = true;
			(GameObject.Find ("ButtonCredits").gameObject.GetComponent (typeof(creditsMenuButton)) as creditsMenuButton).ableInterract = true;
			(GameObject.Find ("ButtonStart").gameObject.GetComponent (typeof(menuStartButton)) as menuStartButton).ableInterract  = true;
			(GameObject.Find ("ButtonStart").gameObject.GetComponent (typeof(pushMenuStartButton)) as pushMenuStartButton).ableInterract  = true;
			(GameObject.Find ("ButtonOptions").gameObject.GetComponent (typeof(menuOptionsButton)) as menuOptionsButton).ableInterract = true;
			(GameObject.Find ("ButtonOptions").gameObject.GetComponent (typeof(pushMenuOptionsButton)) as pushMenuOptionsButton).ableInterract = true;
			(GameObject.Find ("ButtonClear").gameObject.GetComponent (typeof(pushForgetMenuButton)) as pushForgetMenuButton).ableInterract = true;
		}
	}

	public IEnumerator reload () {
		yield return new WaitForSeconds (1);
		// Loads the scene named "Menu" by name.
		Application.LoadLevel ("Menu");
	}

}
