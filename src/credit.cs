/*
 * Shows a timed run of credit captions on the CreditsBody object. creditScript starts showText
 * every ten seconds, and showText sets the TextMesh text and plays the fade-in animation. For
 * non-final captions, showText sets hide after two seconds and plays the fade-out four seconds
 * later, so each caption stays up about six seconds. The last caption sets finalText first, so it
 * stays on screen.
 */
using UnityEngine;
using System.Collections;

public class credit : MonoBehaviour {
	
	public bool ableShow = true;
	
	public bool hide;
	public bool finalText = false;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public IEnumerator creditScript () {
		StartCoroutine(showText("Music:\nJamie Fenwick\nTri-Tachyon"));
		yield return new WaitForSeconds(10);
		StartCoroutine(showText("Models:\nBowler Cap - Microsoft\nCaged lamp - meshcrafter\nProjectors - Game Props"));
		yield return new WaitForSeconds(10);
		StartCoroutine(showText("Lever - Vornak\nLoudspeaker - modelsmith42\nSupracio - Dana Whitlow\nPlanks Of Wood - Marco Ellery"));
		yield return new WaitForSeconds(10);
		StartCoroutine(showText("Pump Jack - Quillpine\nGaz Station - Pieter Vandam\nWood Table - emberloft\nCom Table Mic - Game Props"));
		yield return new WaitForSeconds(10);
		StartCoroutine(showText("Military Radio - radiokit3d\nCobra Town Antenna 01 - Game Props\nProjector Polycount - Leon Marchal\nAdventure Map - MapWright"));
		yield return new WaitForSeconds(10);
		StartCoroutine(showText("Old Book - h.dubreuil\nMini Nuke - Kazeno"));
		yield return new WaitForSeconds(10);
		// Set before the last showText call, so that call skips the hide and fade-out steps.
		finalText = true;
		StartCoroutine(showText("a game by\nBRADALIN"));
		yield return new WaitForSeconds(2);
		hide = true;
	}
	
	public IEnumerator showText (string text) {
		// With ableShow false, nothing is displayed, but creditScript still waits and sets
		// finalText and hide.
		if (ableShow == true) {
			hide = false;
			GameObject.Find("CreditsBody").gameObject.GetComponent<TextMesh>().text = text;
			GameObject.Find("CreditsBody").gameObject.GetComponent<Animator>().Play("creditsTextOn");
			if (finalText != true) {
				yield return new WaitForSeconds(2);
				hide = true;
				yield return new WaitForSeconds(4);
				GameObject.Find("CreditsBody").gameObject.GetComponent<Animator>().Play("creditsTextOff");
			}
		}
	}
}
