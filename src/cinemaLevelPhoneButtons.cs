/*
 * Shows a press prompt when the player aims at this button from within 0.8 units while the phone
 * in "phoneCinema" has not been called, and on Interact starts that phone's input coroutine with
 * this button's variable. The aimed-at object comes from the static mainScript.target, and the
 * prompt is the shared "advice" Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class cinemaLevelPhoneButtons : MonoBehaviour {

	public Text adviceText;
	public object target;
	public float distance;
	/// <summary>
	/// Carries over between frames: only the first branch below sets it and only the second clears
	/// it.
	/// </summary>
	public bool ablePress;
	public string variable;

	// Use this for initialization
	public void Start () {
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
	}
		
	// Update is called once per frame
	public void Update () {
		distance = Vector3.Distance (GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		target = mainScript.target;
		// The "cage" button shows CLEAR instead of PRESS.
		if (object.Equals (target, gameObject.name) && distance <= 0.8f && !(GameObject.Find ("phoneCinema").gameObject.GetComponent (typeof(cinemaLevelPhone)) as cinemaLevelPhone).called) {
			ablePress = true;
			if (variable == "cage")
				adviceText.text = "E: CLEAR";
			else
				adviceText.text = "E: PRESS";
			adviceText.enabled = true;
		} else if (target == null || (attributes)GameObject.Find (target as string).gameObject.GetComponent (typeof(attributes)) == null || (distance > 0.8f && object.Equals (target, gameObject.name))) {
			ablePress = false;
			adviceText.enabled = false;
		}

		// The coroutine is started on this component.
		if (Input.GetButtonDown("Interact") && ablePress)
			StartCoroutine((GameObject.Find ("phoneCinema").gameObject.GetComponent (typeof(cinemaLevelPhone)) as cinemaLevelPhone).input(variable));
	}
}
