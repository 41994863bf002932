/*
 * Slides this menu button between local x 610 and 630 on hover, left on mouseIn and right on
 * mouseOut, at 300 units per second, with the same clamping as the other menu buttons.
 * ableInterract gates the hover handlers and is set from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class creditsMenuButton : MonoBehaviour {

	public bool ableSlideRight;
	public bool ableSlideLeft;
	public bool ableInterract = true;

	// Use this for initialization
	public void Start () {
	}

	// Update is called once per frame
	public void Update () {
		if (ableSlideRight)
			if (gameObject.transform.localPosition.x < 630) {
				// The 20-unit travel takes about four frames at 60 fps, 5 units a frame.
				gameObject.transform.Translate (Vector3.right * 2 * Time.deltaTime * 150);
			}
		if (ableSlideLeft)
			if (gameObject.transform.localPosition.x > 610) {
				gameObject.transform.Translate (Vector3.left * 2 * Time.deltaTime * 150);
			}

		// Clamping to 630 or 610 after the move undoes any overshoot and stops the slide.
		if (gameObject.transform.localPosition.x > 630) {
			ableSlideRight = false;
			gameObject.transform.localPosition = new Vector3 (630, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
		if (gameObject.transform.localPosition.x < 610) {
			ableSlideLeft = false;
			gameObject.transform.localPosition = new Vector3 (610, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}

	}

	public void mouseIn () {
		if (ableInterract) {
			ableSlideRight = false;
			ableSlideLeft = true;
			// Hover sound from the shared "Buttons" object, played only on entry.
			GameObject.Find ("Buttons").gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void mouseOut () {
		if (ableInterract) {
			ableSlideLeft = false;
			ableSlideRight = true;
		}
	}
}
