/*
 * Drives the ButtonStart menu entry. Start labels it CONTINUE at width 650 when
 * saveSystem.isFirstTime() returns "no", and START at width 360 otherwise. Update slides it right
 * toward x -30 or back to its rest at -50, using the two flags set by mouseIn and mouseOut.
 */
using UnityEngine;

public class menuStartButton : MonoBehaviour {
	public bool ableSlideRight;
	public bool ableSlideLeft;
	public bool ableInterract = true;

	public void Start () {
		// Any result other than exactly the string "no" gives the START label.
		if(GameObject.Find("saveSystem").gameObject.GetComponent<saveSystem>().isFirstTime() == "no") {
			this.gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "CONTINUE";
			this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 85);
			
		}
		
		else {
			this.gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "START";
			this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 85);
		}
	}

	public void Update () {
		// Slide Right
		if(ableSlideRight == true)
			if(!(GameObject.Find("ButtonStart").gameObject.transform.localPosition.x >= -30))
				GameObject.Find("ButtonStart").gameObject.transform.Translate(new Vector3( 2, 0, 0) * Time.deltaTime*150);
			
		// Slide Left
		if(ableSlideLeft == true)
			if(!(GameObject.Find("ButtonStart").gameObject.transform.localPosition.x <= -50))
				GameObject.Find("ButtonStart").gameObject.transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime*150);
		
		// Unlike the options button, the left slide here does not wait for the settings window; it
		// stops once x drops below -50, and the snap below sets x back to exactly -50.
		if(!(GameObject.Find("ButtonStart").gameObject.transform.localPosition.x >= -50))
			ableSlideLeft = false;
			
		if(!ableSlideLeft && !ableSlideRight) {
			var position = GameObject.Find("ButtonStart").gameObject.transform.localPosition;
			position.x = -50;
			GameObject.Find("ButtonStart").gameObject.transform.localPosition = position;
		}
	}


	public void mouseIn() {
		// Hovering does nothing, not even the sound, while the options button's settingsWndow flag
		// is set.
		if(ableInterract == true && !GameObject.Find("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton>().settingsWndow) {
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
