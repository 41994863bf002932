/*
 * Runs a keypad puzzle. When the player is within 1.2 units and mainScript.target names a child of
 * this panel, the advice label shows a push prompt. Interact then starts two coroutines for that
 * key: blink for feedback and input for the entry logic on screenText. getCode builds the winning
 * code one second after Start. A green press that matches it sets won, which locks the panel and
 * opens the elevator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class numPanel : MonoBehaviour {

	public float distance;

	public UnityEngine.UI.Text adviceText;
	
	/// <summary>
	/// Name of the aimed-at object, copied each frame from the static mainScript.target.
	/// </summary>
	public object target;
	
	/// <summary>
	/// Target last prompted for, so Update hides the prompt only when the player walks away from
	/// that same object.
	/// </summary>
	public object nowTarget;
	
	public TextMesh screenText;
	
	public string winCode;
	
	public bool won;

	public void Start () {
		Invoke("getCode", 1.0f);
		adviceText = GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
	}

	
	public void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if (distance <= 1.2f && target != null && GameObject.Find((string)target).gameObject.transform.IsChildOf(this.transform) && !won) {
			aText();
			if (Input.GetButtonDown("Interact")) {
				switch (target as string) {
					case "button_1":
						StartCoroutine(blink("button_1"));
						StartCoroutine(input("1"));
						break;
					case "button_2":
						StartCoroutine(blink("button_2"));
						StartCoroutine(input("2"));
						break;
					case "button_3":
						StartCoroutine(blink("button_3"));
						StartCoroutine(input("3"));
						break;
					case "button_4":
						StartCoroutine(blink("button_4"));
						StartCoroutine(input("4"));
						break;
					case "button_5":
						StartCoroutine(blink("button_5"));
						StartCoroutine(input("5"));
						break;
					case "button_6":
						StartCoroutine(blink("button_6"));
						StartCoroutine(input("6"));
						break;
					case "button_7":
						StartCoroutine(blink("button_7"));
						StartCoroutine(input("7"));
						break;
					case "button_8":
						StartCoroutine(blink("button_8"));
						StartCoroutine(input("8"));
						break;
					case "button_9":
						StartCoroutine(blink("button_9"));
						StartCoroutine(input("9"));
						break;
					case "button_0":
						StartCoroutine(blink("button_0"));
						StartCoroutine(input("0"));
						break;
					case "button_red":
						StartCoroutine(blink("button_red"));
						StartCoroutine(input("red"));
						break;
					case "button_green":
						StartCoroutine(blink("button_green"));
						StartCoroutine(input("green"));
						break;
				}
			}
		} else {
			// && binds tighter than ||, so the prompt hides when there is no target, when the
			// target has no attributes component, or when the player is out of range while still
			// aiming at the last prompted object.
			if (target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1.2f && Equals(target, nowTarget))
				adviceText.enabled = false;
		}
	}

	public void aText () {
		nowTarget = target;
		adviceText.text = "E: PUSH";
		adviceText.enabled = true;
	}

	public IEnumerator blink (object button) {
		this.gameObject.GetComponent<AudioSource>().Play();
		// Lights the key's emission for 0.1 seconds, then resets it to black.
		GameObject.Find((string)button).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.1f, 0.1f, 0.1f, 0.1f));
		yield return new WaitForSeconds(0.1f);
		GameObject.Find((string)button).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0, 0, 0, 0));
	}

	/// <summary>
	/// Red clears the display and green checks it. A digit is appended only while fewer than six
	/// characters show, so a seventh digit is dropped.
	/// </summary>
	public IEnumerator input (object num) {
		if (Equals(num, "red")) {
			screenText.text = "";
		} else if (Equals(num, "green")) {
			if (screenText.text == winCode) {
				// won is set only after this wait, so presses during these 0.3 seconds still reach
				// input.
				yield return new WaitForSeconds(0.3f);
				won = true;
				GameObject.Find("CubePanelWithAudio").gameObject.GetComponent<AudioSource>().Play();
				GameObject.Find("elevHallFrame").gameObject.GetComponent<AudioSource>().Play();
				GameObject.Find("ElevatorPuzzle").gameObject.GetComponent<Animation>().Play("OpenDoors");
				GameObject.Find("Player").gameObject.transform.parent = GameObject.Find("jumpCillider").gameObject.transform;
			} else {
				yield return new WaitForSeconds(0.3f);
				GameObject.Find("button_green").gameObject.GetComponent<AudioSource>().Play();
				screenText.text = "";
			}
		} else if (screenText.text.Length < 6) {
			screenText.text += num;
		}
	}


	public void getCode () {
		// Joins the three clock codes as text, so codes 3, 7 and 12 give "3712".
		winCode = ( 
			GameObject.Find("clock1_long").gameObject.GetComponent<clockPuzzle>().code.ToString() +
			GameObject.Find("clock2_long").gameObject.GetComponent<clockPuzzle>().code.ToString() + 
			GameObject.Find("clock3_long").gameObject.GetComponent<clockPuzzle>().code.ToString());
			print(winCode);
	}
}
