/*
 * Runs a nuke blast and its aftermath. Start plays this object's sound at 4 s and nukeExplodeSound
 * at 5 s. A collision starts OnCollisionEnter, which detonates NukeBomb and fades in the white
 * screen. Over about 53 s it then stops the war ambience, fades the heart sound, shows the death
 * text, and moves the player to medRoom's first child behind a short fade to black. Update
 * performs the fade whenever ableWhite is set.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class nukeExplode : MonoBehaviour {
	public UnityEngine.UI.Image whiteScreen;
	public GameObject whiteScreenObj;
	public GameObject redScreenObj;
	public bool ableWhite;
	public UnityEngine.UI.Image crosshair;
	
	public GameObject medRoom;
	public GameObject disable;
	
	
	
	public IEnumerator Start () {
		medRoom = GameObject.Find("medRoom").gameObject;
		disable = GameObject.Find("disable").gameObject;
		yield return new WaitForSeconds(4);
		this.gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(1);
		
		GameObject.Find("nukeExplodeSound").gameObject.GetComponent<AudioSource>().Play();
		
	}
	
	public void Update () {
		if(ableWhite == true) {
			if(!(whiteScreen.color.a > 1)) {
				// At 0.3 alpha per second the screen goes from clear to fully covered in about 3.3
				// s.
				var alpha = whiteScreen.color.a + 0.3f * Time.deltaTime;
				var color = whiteScreen.color;
				color.a = alpha;
				whiteScreen.color = color;
			}
		}
		
		// Once alpha passes 1, the crosshair and movement are disabled every frame; resetting
		// alpha to 0 at the end of OnCollisionEnter stops this.
		if(!(whiteScreen.color.a <= 1)) {
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().crosshair.enabled = false;
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(false);
			
		}
	}
	
	public IEnumerator OnCollisionEnter(Collision collision) {
		whiteScreenObj.active = true;
		GameObject.Find("NukeBomb").gameObject.GetComponent<Nuke>().Detonate();
		ableWhite = true;
		yield return new WaitForSeconds(2);
		GameObject.Find("TerrainWar").gameObject.GetComponent<AudioSource>().Stop();
		yield return new WaitForSeconds(35);
		
		StartCoroutine(GameObject.Find("heartSound").gameObject.GetComponent<muteSound>().muteMusic());
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().crosshair.enabled = true;
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled = false;
		Camera.main.GetComponent<BlurOptimized>().enabled = false;
		yield return new WaitForSeconds(1);
		
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showWhiteText("Hero's death", 15);
		redScreenObj.active = false;
		whiteScreenObj.active = false;
		yield return new WaitForSeconds(5);
		
		AudioClip deskBell = GameObject.Find("Player").gameObject.GetComponent<mainScript>().deskBell;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().deskBellSound.PlayOneShot(deskBell, 0.3f);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().blackText.text = "Hero's death?";
		yield return new WaitForSeconds(5);
		
		medRoom.transform.GetChild(0).gameObject.active = true;
		// Parenting to the medRoom child and zeroing localPosition puts the player at that child's
		// position; unparenting then keeps that world position.
		GameObject.Find("Player").gameObject.transform.parent = medRoom.transform.GetChild(0).gameObject.transform;
		GameObject.Find("Player").gameObject.transform.localPosition = Vector3.zero;
		GameObject.Find("Player").gameObject.transform.parent = null;
		disable.active = false;
		// Setting Color.black and then alpha 0 makes the overlay a clear black one, so the next
		// fade goes to black.
		whiteScreen.color = Color.black;
		whiteScreenObj.active = true;
		var color = whiteScreen.color;
		color.a = 0;
		whiteScreen.color = color;
		ableWhite = true;
		yield return new WaitForSeconds(5);
		whiteScreenObj.active = false;
		ableWhite = false;
		whiteScreen.color = color;
	}
}
