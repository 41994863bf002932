/*
 * Lets the player close the office door once the office trigger allows it, then runs the closing
 * sequence that reloads the level. Each frame Update reads the player distance and the shared
 * mainScript.target, then shows or hides the "E: CLOSE" prompt. On Interact it starts closeDoor,
 * and it fades the black screen once closeDoor sets ableBlack. escapeMilkOffice sets and clears
 * ableInterract from outside, while ableClose records that the prompt conditions held, so a key
 * press only acts after such a frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class escapeMilkDoor : MonoBehaviour {

	public float distance;
	public Text adviceText;
	public object target;
	public bool ableInterract;
	public bool ableClose;

	public GameObject officeCollider;

	public AudioClip timeLapsMusic;

	public FirstPersonController controller;

	public Image blackScreen;

	public bool ableBlack;

	void Start() {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		blackScreen = GameObject.Find("blackScreen").gameObject.GetComponent<Image>();
	}

	void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		target = mainScript.target;

		// The prompt needs all three: this object is the one under mainScript.target, the player
		// is within 1.5 units, and the office trigger has granted access.
		if(Equals(target, gameObject.name) && distance <= 1.5f && ableInterract) {
			ableClose = true;
			adviceText.text = "E: CLOSE";
			adviceText.enabled = true;
		}

		else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1.5f && Equals(target, gameObject.name)) {
			// The branch above runs when nothing is targeted, when the target lacks an attributes
			// component, or when this object is targeted but beyond 1.5 units; && binds tighter
			// than ||, so the distance test applies only to this object.
			ableClose = false;
			adviceText.enabled = false;
		}

		if(Input.GetButtonDown("Interact") && ableClose) {
			ableClose = false;
			gameObject.GetComponent<Collider>().isTrigger = false;
			GameObject.Find("OfficeDoor").gameObject.GetComponent<Animator>().Play("officeDoorClose");
			Destroy(officeCollider);
			StartCoroutine(closeDoor());
			ableInterract = false;
		}

		if(ableBlack) {
			if(blackScreen.color.a > 0) {
				// Alpha drops by 0.1 per second, so a fully opaque screen clears in about ten
				// seconds.
				var alpha = blackScreen.color.a - 0.1f * Time.deltaTime;
				var cacheColor = blackScreen.color;

				cacheColor.a = alpha;

				blackScreen.color = cacheColor;
			}
		}
	}

	/// <summary>
	/// Scripted ending driven by waits totalling 100 seconds after the press: 3 before the first
	/// line, then 2, 2, 4, 4, 82 and 3 between steps, ending by reloading the current level.
	/// </summary>
	public IEnumerator closeDoor() {
		yield return new WaitForSeconds(3);

		Camera.main.clearFlags = CameraClearFlags.SolidColor;

		controller.m_WalkSpeed = 0;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().Play ("blackRoom");
		GameObject.Find("Player").GetComponents<AudioSource>()[1].loop = false;

		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I should leave this dream\nin the past.", 4);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().discardCamera = true;

	    yield return new WaitForSeconds(2);

		GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(timeLapsMusic, 0.4f);

		yield return new WaitForSeconds(2);

		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("And move on.", 4);

		yield return new WaitForSeconds(4);

		blackScreen.enabled = true;
		ableBlack = true;

		// A culling mask of -1 sets every bit, so the camera renders all layers.
		Camera.main.cullingMask = -1;

		GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("office_root_door", "yes");

		GameObject.Find("rotationObjectOffice").gameObject.GetComponent<officeCreditRotation>().ableRotation = true;
		GameObject.Find("clockRot").gameObject.GetComponent<clockRotation>().ableTimeLaps = true;

		yield return new WaitForSeconds(4);

		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showLastWords(new string[]{"Every person has things to regret.",
		"Every person has a goal that has never been achieved.","Let the unfulfilled dream become\na motivation, not a burden."}));

		yield return new WaitForSeconds(82);

		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("The end.", 5);

		yield return new WaitForSeconds(3);

		Application.LoadLevel(Application.loadedLevel);
	}
}
