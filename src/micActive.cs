/*
 * Runs a one-time radio use. When the player's target is this object within 1 unit, Update offers
 * "E: USE", and the Interact press starts readIt. readIt chains timed Invoke calls that alternate
 * black-screen lines with the damage camera image and finally activate mini_nuke. Nothing happens
 * while ableUse is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class micActive : MonoBehaviour {
	public UnityEngine.UI.Text adviceText;
	public bool read;
	public bool allow;
	[System.NonSerialized]
	public static object target;
	public float distance;
	public string text;
	public GameObject damageCamImage;
	public bool ableUse;
	public GameObject bombArea;
	public GameObject mini_nuke;
	
	public void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
	}
	
	public void Update () {
		if(ableUse == true) {
			
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, this.gameObject.name) && !read && !(distance > 1)) {
			adviceText.text = "E: USE";
			adviceText.enabled = true;
			allow = true;
		}
		else if(!object.Equals(target, this.gameObject.name))
			allow = false;
		
		else if(GameObject.Find(System.Convert.ToString(target)).gameObject.GetComponent("attributes") == null || distance > 1 && object.Equals(target, this.gameObject.name)) {
			allow = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact") && allow == true && !read) {
			adviceText.enabled = false;
			read = true;
			readIt(text);
		}
		}
	}
	
	public void readIt(object text) {
		damageCamImage.active = false;
		bombArea.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText(text, 4);
		// Timeline from the press: lines at 0, 9 and 17 s, each followed 4 s later by
		// ableCamImage, then mini_nuke at 25 s; the methods are called by name, so renaming any of
		// them breaks the chain.
		Invoke("ableCamImage", 4);
		Invoke("answer", 9);

	}
		

	public void ableCamImage() {
		damageCamImage.active = true;
		// Every return of the image stops the morseRadio source, so it falls silent when the first
		// line ends at 4 s.
		GameObject.Find("morseRadio").gameObject.GetComponent<AudioSource>().Stop();
	}

	public void answer() {
		damageCamImage.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("They don't need these lands anymore.", 4);
		Invoke("ableCamImage", 4);
		Invoke("lastWords", 8);
	}
	
	public void lastWords() {
		damageCamImage.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("They don't need us anymore." ,4);
		Invoke("ableCamImage", 4);
		Invoke("callNuke", 8);
	}
	
	public void callNuke() {
		mini_nuke.active = true;
	}
}
