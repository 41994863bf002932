/*
 * Slides the ButtonOptions object between a rest x of -50 and about -30 in its parent's space.
 * mouseIn sets the right-slide flag and plays the Buttons sound, mouseOut sets the left-slide
 * flag, and Update moves the button from those flags.
 */
using UnityEngine;

public class menuOptionsButton : MonoBehaviour {
	public bool ableSlideRight;
	public bool ableSlideLeft;
	public bool ableInterract = true;
	
	public void Start () {
	}
	
	/// <summary>
	/// Each step is 2 × 150 × deltaTime, about 5 units at 60 fps, and the bound is tested before
	/// moving, so the button can stop a little past -30.
	/// </summary>
	public void Update () {
		
		// Slide Right
		if(ableSlideRight == true)
			if(!(GameObject.Find("ButtonOptions").gameObject.transform.localPosition.x >= -30))
				GameObject.Find("ButtonOptions").gameObject.transform.Translate(new Vector3( 2, 0, 0) * Time.deltaTime*150);
			
			
		// Slide Left
		if(ableSlideLeft == true)
			if(!(GameObject.Find("ButtonOptions").gameObject.transform.localPosition.x <= -50) && !GameObject.Find("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton>().settingsWndow)
				GameObject.Find("ButtonOptions").gameObject.transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime*150);
		
		// ableSlideRight is cleared only by mouseOut, so the snap to exactly -50 below runs only
		// after a left slide ends and removes its overshoot.
		if(!(GameObject.Find("ButtonOptions").gameObject.transform.localPosition.x >= -50))
			ableSlideLeft = false;
			
		if(!ableSlideLeft && !ableSlideRight) {
			var position = GameObject.Find("ButtonOptions").gameObject.transform.localPosition;
			position.x = -50;
			GameObject.Find("ButtonOptions").gameObject.transform.localPosition = position;
		}
	}
	
	
	public void mouseIn() {
		if(ableInterract == true) {
			ableSlideRight = true;
			ableSlideLeft = false;
			GameObject.Find("Buttons").gameObject.GetComponent<AudioSource>().Play();
		}
	}
	
	public void mouseOut() {
		if(ableInterract == true) {
			ableSlideLeft = true;
			ableSlideRight = false;
		}
	}
}
