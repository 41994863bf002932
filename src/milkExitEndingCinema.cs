/*
 * Plays a closing sequence after the player takes this object. Update shows "E: TAKE" when the
 * object is targeted within 0.8 units, and the Interact press hides it, switches to milkCamera at
 * the player camera's pose, freezes movement and schedules timed Invoke steps. Those steps show
 * three black-screen lines with bell sounds and save cave_root_milk as yes. They then pull the
 * camera slowly backwards while closing words play, show "The End.", fade the music and reload the
 * current level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System;

public class milkExitEndingCinema : MonoBehaviour {
	public UnityEngine.UI.Text adviceText;
	public object target;
	public float distance;
	
	public bool ableTake;
	public bool taken;
	
	public Camera playerCamera;
	public GameObject milkCamera;
	
	public bool cameraMove;
	public GameObject roofDelete;
	public GameObject crosshair;
	
	/// <summary>
	/// Mask 1 &lt;&lt; 8 (value 256) makes the camera render only layer 8; -1 sets every bit and
	/// renders all layers.
	/// </summary>
	public LayerMask blackCullingMask = 1 << 8;
	public LayerMask everythingCullingMask = -1;
	
	public UnityEngine.UI.Text blackText;
	
	public AudioClip deskBell;
	public AudioSource deskBellSound;
	public AudioClip finalBackground;
	
	public void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
		blackText = GameObject.Find("blackText").gameObject.GetComponent<UnityEngine.UI.Text>();
		playerCamera = Camera.main;
		crosshair = GameObject.Find("Crosshair").gameObject;
		// Takes the third AudioSource on Player, so the order of those components matters;
		// showText mutes the second one.
		deskBellSound = GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2];
		
		
	}

	
	public void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, this.gameObject.name) && !(distance > 0.8f) && taken != true) {
			ableTake = true;
			adviceText.text = "E: TAKE";
			adviceText.enabled = true;
		}
		
		else if(target == null || GameObject.Find(System.Convert.ToString(target)).gameObject.GetComponent("attributes") == null || distance > 0.8f && object.Equals(target, this.gameObject.name)) {
			ableTake = false;
			adviceText.enabled = false;
		}
		
		if(Input.GetButtonDown("Interact") && ableTake == true && taken == false) {
			taken = true;
			
			this.gameObject.GetComponent<AudioSource>().Play();
			this.gameObject.GetComponent<Renderer>().enabled = false;
			adviceText.enabled = false;
			milkCamera.transform.position = playerCamera.transform.position;
			milkCamera.transform.rotation = playerCamera.transform.rotation;
			milkCamera.active = true;
			roofDelete.active = false;
			crosshair.active = false;
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(false);
			// Timeline from the press: text lines at 0.5, 4.5 and 8.5 s and normal rendering again
			// at 12.5 s. The camera drift starts at 12 s and closing words at 22 s. At 90 s the
			// drift stops and "The End." shows, with the music fade at 94 s and the reload at 100
			// s.
			Invoke("showText",.5f);
			Invoke("end", 12);
		}
		
		// The drift is 0.1 units per second along the camera's local -z, so the 78 s between end
		// and stopMoving move it about 7.8 units back.
		if(cameraMove == true)
			milkCamera.transform.Translate(new Vector3(0,0,-.1f) * Time.deltaTime);
	}
	
	public void end() {
		cameraMove = true;
		Invoke("showCredits", 10);
		Invoke("stopMoving", 78);
		Invoke("credits", 78);
	}
	
	public void stopMoving() {
		cameraMove = false;
	}
	
	public void credits() {
		milkCamera.GetComponent<Camera>().cullingMask = blackCullingMask;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText(
		"The End.", 20);
		Invoke("reload", 10);
		Invoke("muteMusic", 4);
		
	}
	
	public void showText() {
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[1].mute = true;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(finalBackground, 0.25f);
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[1].loop = false;
		deskBellSound.PlayOneShot(deskBell,0.3f);
		blackText.enabled = true;
		blackText.text = "Finally my little wish came true.";
		milkCamera.GetComponent<Camera>().cullingMask = blackCullingMask;
		Invoke("showText2",4);
		Invoke("showText3",8);
		Invoke("hideText",12);
		
	}
	
	public void showText2() {
		deskBellSound.PlayOneShot(deskBell,0.3f);
		blackText.text = "And after all";
	}
	
	public void showText3() {
		deskBellSound.PlayOneShot(deskBell,0.3f);
		blackText.text = "I think I'm happy.";
		GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("cave_root_milk","yes");
	}
	
	public void hideText() {
		blackText.enabled = false;
		milkCamera.GetComponent<Camera>().cullingMask = everythingCullingMask;
	}

	public void reload() {
		Application.LoadLevel(Application.loadedLevel);
	}
		
	public void showCredits() {
 		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showLastWords(new string[] {
 		"Achieving even the smallest goal makes you better.",
 		"Every journey gives you an invaluable experience.",
 		"Don't stop. Dreams and ambitions are\nthe infinite fuel that helps you move forward."
 		}));
	}

	public void muteMusic() {
 		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().muteMusic());
	}

}
