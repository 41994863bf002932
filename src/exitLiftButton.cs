/*
 * Exit elevator button that glows green while elevatorColliderButton enables it and shows "E:
 * PUSH" when targeted within 1.3 units. On Interact it starts elevatorExit.rise. After the push,
 * Update sinks the button and turns the lift arm frame by frame, then plays a drop sound once when
 * the arm passes its limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class exitLiftButton : MonoBehaviour {

	public bool ablePush;
	public bool pushed;

	public Text adviceText;

	public object target;
	public float distance;

	public GameObject blockCollider;

	public bool soundPlayed;

	void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		target = mainScript.target;

		if(GameObject.Find("enableExitElevatorCollider").gameObject.GetComponent<elevatorColliderButton>().buttonEnable && !GameObject.Find("LiftExit").gameObject.GetComponent<elevatorExit>().ableRise) {
			// While the lift is rising neither branch runs, so the emission colour stays as it
			// was.
			gameObject.gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0, 0.25f, 0, 0));
		}

		else if(!GameObject.Find("LiftExit").gameObject.GetComponent<elevatorExit>().ableRise)
			gameObject.gameObject.GetComponent<Renderer>().material.SetColor ("_EmissionColor", new Color(0, 0, 0, 0));

		if(Equals(target, gameObject.name) && !pushed && distance <= 1.3f && GameObject.Find("enableExitElevatorCollider").gameObject.GetComponent<elevatorColliderButton>().buttonEnable) {
			ablePush = true;
			adviceText.text = "E: PUSH";
			adviceText.enabled = true;
		}

		else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1.3f && Equals(target, gameObject.name)) {
			ablePush = false;
			adviceText.enabled = false;
		}

		if(Input.GetButtonDown("Interact") && ablePush && !pushed) {
			adviceText.enabled = false;
			pushed = true;
			gameObject.GetComponent<AudioSource>().Play();
			blockCollider.active = true;
			StartCoroutine(GameObject.Find("LiftExit").gameObject.GetComponent<elevatorExit>().rise());
		}

		if(pushed) {
			// Moves back along local z at 0.1 units per second until localPosition.z reaches
			// -0.6413, so it can pass that value by one frame's step.
			if(gameObject.transform.localPosition.z > -0.6413f)
				gameObject.transform.Translate(new Vector3(0, 0, -0.1f) * Time.deltaTime);
		}

		if(pushed) {
			// Tests the x component of the rotation quaternion, not an angle, while turning 150
			// degrees per second about the arm's own y axis.
			if(GameObject.Find("LiftArm").gameObject.transform.rotation.x > -0.707f)
				GameObject.Find("LiftArm").gameObject.transform.Rotate(0, Time.deltaTime*150, 0);
		}

		// This check does not depend on pushed; soundPlayed limits the drop sound to one play.
		if(GameObject.Find("LiftArm").gameObject.transform.rotation.x <= -0.707f && !soundPlayed) {
			GameObject.Find("metalDropSound").gameObject.GetComponent<AudioSource>().Play();
			soundPlayed = true;
		}
	}
}
