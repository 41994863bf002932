/*
 * Drives the fridge door and the milk ending. Update shows an open prompt when the player aims at
 * the door from within 1.15 units. Interact opens the door once, enables escapeMilkOffice and,
 * after the door animation and a caption, enables the officeMilk pickup. When the milk is taken it
 * sets signalFromMilk, which starts milkTaken: a timed run of sounds, captions, a save entry,
 * credits rotation and a fade from black. That run ends by reloading the current level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

[System.Serializable]
public class officeFridgeDoor : MonoBehaviour {

	public float distance;

	public UnityEngine.UI.Text adviceText;
	
	public object target;

	public bool ableOpen;

	public bool signalFromMilk;

	public AudioClip timeLapsMusic;

	/// <summary>
	/// Stays true after the first open, so the prompt never reappears.
	/// </summary>
	public bool opened;

	public FirstPersonController controller;

	/// <summary>
	/// Set by milkTaken to start fading blackScreen in Update.
	/// </summary>
	public bool ableBlack;

	public UnityEngine.UI.Image blackScreen;


	public void Start () {
		blackScreen = GameObject.Find("blackScreen").gameObject.GetComponent<UnityEngine.UI.Image>();
		adviceText = GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
	}

	public void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if (Equals(target, this.gameObject.name) && distance <= 1.15f && !opened) {
			ableOpen = true;
			adviceText.text = "E: OPEN";
			adviceText.enabled = true;
		} else {
			if (target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null
			|| distance > 1.15f && Equals(target, this.gameObject.name)) {
				ableOpen = false;
				adviceText.enabled = false;
			}
		}
		// Checked after the prompt logic, so a press in the frame the prompt first appears already
		// opens the door.
		if (Input.GetButtonDown("Interact") && ableOpen == true) {
			opened = true;
			ableOpen = false;
			adviceText.enabled = false;
			GameObject.Find("escapeCollider").gameObject.GetComponent<escapeMilkOffice>().ableInterract = true;
			StartCoroutine(openDoor());
		}
		if (signalFromMilk == true) {
			// Cleared first so each signal starts the coroutine only once.
			signalFromMilk = false;
			StartCoroutine(milkTaken());
		}
		if (ableBlack == true) {
			if (blackScreen.color.a > 0) {
				// Alpha drops by 0.1 per second, so a fully opaque screen takes ten seconds to
				// clear.
				float alpha = blackScreen.color.a - 0.1f * Time.deltaTime;
				Color color = blackScreen.color;
				color.a = alpha;
				blackScreen.color = color;
			}
		}
	}

	public IEnumerator openDoor () {
		this.gameObject.GetComponent<Animator>().Play("fridgeDoor");
		yield return new WaitForSeconds(1);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("Maybe it's not too late?", 2.5f);
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("officeMilk").gameObject.GetComponent<officeMilk>().ableInterract = true;
	}

	/// <summary>
	/// The waits add up to 102 seconds from the signal to the level reload.
	/// </summary>
	public IEnumerator milkTaken () {
		yield return new WaitForSeconds(1);
		GameObject.Find("officeDrinkSound").gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3);
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		controller.m_WalkSpeed = 0;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("No.", 4);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().discardCamera = true;
		yield return new WaitForSeconds(2);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(timeLapsMusic, 0.4f);
		yield return new WaitForSeconds(2);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("It's absolutely late.", 4);
		yield return new WaitForSeconds(4);
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().Play("blackRoom");
		yield return new WaitForSeconds(1);
		// Indexes the Player's second AudioSource, so the Player needs at least two.
		GameObject.Find("Player").GetComponents<AudioSource>()[1].loop = false;
		blackScreen.enabled = true;
		ableBlack = true;
		// -1 sets every bit, so the camera renders all layers again.
		Camera.main.cullingMask = -1;
		GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("office_root_milk", "yes");
		GameObject.Find("rotationObjectOffice").gameObject.GetComponent<officeCreditRotation>().ableRotation = true;
		GameObject.Find("clockRot").gameObject.GetComponent<clockRotation>().ableTimeLaps = true;
		yield return new WaitForSeconds(4);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showLastWords(new string[] {"Don't miss your chance.", "Don't wait until it's too late.", "Dreams have a shelf life."}));
		yield return new WaitForSeconds(82);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("The end.", 5);
		yield return new WaitForSeconds(3);
		Application.LoadLevel(Application.loadedLevel);
	}
}
