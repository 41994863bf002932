/*
 * Runs a timed flag-capture sequence for this object. Update shows the conquer prompt when the
 * player is near and this object is the target, and holding Interact starts the capture once at
 * least nine quest enemies are dead. Update then lowers "flagChange". Invoke calls flagUp and then
 * flagUp2, which swap its texture and start raising it while the tank camera panel slides in. When
 * the flag reaches full height, progress is saved and two coroutines start: damagedCam stuns the
 * view with blur, vignette and slow mouse look, and standUp plays a get-up animation.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = System.Object;
using Random = System.Random;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public partial class flagConquer : MonoBehaviour
{
	/// <summary>
	/// Distance from "Player" to this object, recomputed every Update; 2.5 is the reach for the
	/// prompt.
	/// </summary>
	public float distance;
	public Text adviceText;

	/// <summary>
	/// Copied from mainScript.target each frame and cast to String to find an object by name; null
	/// means nothing is targeted.
	/// </summary>
	public Object target;

	/// <summary>
	/// Set once when the flag reaches full height; after that the prompt never reappears and
	/// Interact starts nothing.
	/// </summary>
	public bool chanched = false;
	/// <summary>
	/// True while the prompt is shown; it gates both the Interact press and the release/Escape
	/// cancel.
	/// </summary>
	public bool allowChange = false;
	/// <summary>
	/// flagUp, flagUp2 and slowMo act only while this is true, and Update shows no prompt while it
	/// is true.
	/// </summary>
	public bool isChanging = false;

	public bool ableFlagDown = false;
	public bool ableFlagUp = false;
	/// <summary>
	/// Keeps flagUp from being scheduled again on every frame the lowered flag stays at the bottom.
	/// </summary>
	public bool textureChanged = false;

	/// <summary>
	/// True slides the panel on screen; false slides it back to its parked x (1300 for flag, -1300
	/// for tank).
	/// </summary>
	public bool ableFlagCamEnter = false;
	public bool ableTankCamEnter = false;

	public Texture enemyTexture;
	public Texture ourTexture;

	public GameObject flagCam;
	public GameObject tankCam;

	public GameObject cameraFlag;
	public GameObject cameraTank;

	public bool ableProgressBar = false;

	public AudioClip epicMusic;

	/// <summary>
	/// The capture only starts at 9 or more; fewer shows a refusal message instead.
	/// </summary>
	public int questEnemysKilled;

	/// <summary>
	/// Cleared for 2.5 s after a refused attempt so the prompt does not return at once.
	/// </summary>
	public bool ablePush = true;

	public GameObject bombAreas;
	public GameObject pumps;

	public bool damageCamAnim = false;
	public GameObject damageCamImage;
	/// <summary>
	/// Direction of the vignette pulse: 1 rises, -1 falls.
	/// </summary>
	public float side;

	public FirstPersonController controller;

	//blur
	public bool ableSmallBlurIn = false;
	/// <summary>
	/// Blur-in raises blurSize at blurSpeed per second until it passes 6, then blur-out takes over.
	/// </summary>
	public bool ableSmallBlurOut = false;
	public float blurSpeed = 0;

	/// <summary>
	/// Mouse X sensitivity captured at the moment the flag is taken.
	/// </summary>
	public float StartSense;
	public bool confused = false;
	/// <summary>
	/// While true, Update forces both mouse sensitivities to normalSensitivity / 16 every frame.
	/// </summary>
	public bool slowCamMode = false;

	/// <summary>
	/// Looks up "Player" and "advice" by name, so both must exist in the scene.
	/// </summary>
	void Start(){


		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	void FixedUpdate () {

		if(ableProgressBar == true){
			if(GameObject.Find("progressBar").gameObject.GetComponent<Image>().fillAmount != 1){
				// In FixedUpdate deltaTime is the fixed step, so with 0.02 s each step adds
				// 0.0009, or 0.045 per second: about 22 s from empty to full. fillAmount is
				// clamped to 1, so the != 1 test ends the growth.
				GameObject.Find("progressBar").gameObject.GetComponent<Image>().fillAmount += 0.000018f / Time.deltaTime;
			}
		}


	}


	void Update () {


		distance = Vector3.Distance (GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;

		// This object must be the target by name, within 2.5 units, not yet taken, not mid-capture
		// and not in the refusal cooldown.
		if (distance <= 2.5f && target != null && GameObject.Find((String)target).gameObject.name == gameObject.name && chanched == false && isChanging == false && ablePush == true) {
			adviceText.text = "HOLD E: CONQUER";
			adviceText.enabled = true;
			allowChange = true;
		} else if (target == null || GameObject.Find((String)target).gameObject.GetComponent (typeof(attributes)) == null
			|| (distance > 2.5f && GameObject.Find((String)target).gameObject.name == gameObject.name)) {
			adviceText.enabled = false;
			allowChange = false;
			stopChanging ();

		}

		if (Input.GetButtonDown ("Interact") && allowChange == true) {
			if (!chanched) {
				if (questEnemysKilled >= 9) {
					startChanging ();
				} else {
					// Refusal path: shows a message, hides the prompt and blocks it for 2.5 s
					// through ablePushOn.
					GameObject.Find ("Player").gameObject.GetComponent<mainScript> ().showBlackText ("I need to clear the hill.", 2.5f);

					ablePush = false;
					adviceText.enabled = false;
					allowChange = false;
					Invoke ("ablePushOn", 2.5f);
				}
			}
		}

		// Releasing Interact or pressing Escape cancels only while allowChange is true.
		if (Input.GetButtonUp ("Interact") || Input.GetKeyDown (KeyCode.Escape)) {
			if (allowChange == true) {
				stopChanging ();
			}
		}

		//Camera
		if (Time.timeScale == 0 && flagCam != null && flagCam.active == true) {
			// While the game is paused, both panels snap to their parked x and are hidden; the
			// next block shows them again when time resumes.
			int flagCamX = 1300;
			Vector3 flagCamPosition = flagCam.gameObject.transform.localPosition;
			flagCamPosition.x = flagCamX;
			flagCam.gameObject.transform.localPosition = flagCamPosition;

			int tankCamX = -1300;
			Vector3 tankCamPosition = tankCam.gameObject.transform.localPosition;
			tankCamPosition.x = tankCamX;
			tankCam.gameObject.transform.localPosition = tankCamPosition;

			flagCam.active = false;
			tankCam.active = false;
		}
		if(Time.timeScale != 0 && flagCam != null && flagCam.active == false) {

			flagCam.active = true;
			tankCam.active = true;

		}

		if(damageCamAnim == true){
			// Pulses vignette intensity between 0.4 and 0.6 at 0.06 per second, so one sweep takes
			// about 3.3 s.
			if (Camera.main.GetComponent<VignetteAndChromaticAberration>().intensity <= 0.4f) {
				side = 1;
			}
			if (Camera.main.GetComponent<VignetteAndChromaticAberration>().intensity >= 0.6f) {
				side = -1;
			}
			Camera.main.GetComponent<VignetteAndChromaticAberration>().intensity += side * 0.060f * Time.deltaTime;
		}

		if (flagCam != null) {
			// Panels move at 2000 units per second with y pinned. The flag panel covers 1300 to
			// 720 in about 0.29 s, and any overshoot is snapped back to 720.
			if (ableFlagCamEnter == true && flagCam.gameObject.transform.localPosition.x > 720) {
				flagCam.gameObject.transform.Translate (Vector3.left * 2000 * Time.deltaTime);
				int conv = -70;
				Vector3 move = flagCam.gameObject.transform.localPosition;
				move.y = conv;
				flagCam.gameObject.transform.localPosition = move;
			}
			if (ableFlagCamEnter == true && flagCam.gameObject.transform.localPosition.x <= 720) {
				int conv = 720;
				Vector3 move = flagCam.gameObject.transform.localPosition;
				move.x = conv;
				flagCam.gameObject.transform.localPosition = move;
			}

			if (ableFlagCamEnter != true && flagCam.gameObject.transform.localPosition.x < 1300) {
				flagCam.gameObject.transform.Translate (Vector3.right * 2000 * Time.deltaTime);
				int conv = -70;
				Vector3 move = flagCam.gameObject.transform.localPosition;
				move.y = conv;
				flagCam.gameObject.transform.localPosition = move;
			}

			if (ableFlagCamEnter != true && flagCam.gameObject.transform.localPosition.x >= 1300) {
				int conv = 1300;
				Vector3 move = flagCam.gameObject.transform.localPosition;
				move.x = conv;
				flagCam.gameObject.transform.localPosition = move;
			}

			// The tank panel enters from -1300 to -680 in about 0.31 s, pinned at y -40.5.
			if (ableTankCamEnter == true && tankCam.gameObject.transform.localPosition.x < -680) {
				tankCam.gameObject.transform.Translate (Vector3.right * 2000 * Time.deltaTime);
				float conv = -40.5f;
				Vector3 move = tankCam.gameObject.transform.localPosition;
				move.y = conv;
				tankCam.gameObject.transform.localPosition = move;
			}
			if (ableTankCamEnter == true && tankCam.gameObject.transform.localPosition.x >= -680) {
				int conv = -680;
				Vector3 move = tankCam.gameObject.transform.localPosition;
				move.x = conv;
				tankCam.gameObject.transform.localPosition = move;
			}

			if (ableTankCamEnter != true && tankCam.gameObject.transform.localPosition.x > -1300) {
				tankCam.gameObject.transform.Translate (Vector3.left * 2000 * Time.deltaTime);
				float conv = -40.5f;
				Vector3 move = tankCam.gameObject.transform.localPosition;
				move.y = conv;
				tankCam.gameObject.transform.localPosition = move;
			}
			if (ableTankCamEnter != true && tankCam.gameObject.transform.localPosition.x <= -1300) {
				int conv = -1300;
				Vector3 move = tankCam.gameObject.transform.localPosition;
				move.x = conv;
				tankCam.gameObject.transform.localPosition = move;
			}
		}

		//Flag
		if (ableFlagDown == true && GameObject.Find ("flagChange").gameObject.transform.localPosition.y > 1) {
			GameObject.Find ("flagChange").gameObject.transform.Translate (Vector3.left * 0.4f * Time.deltaTime);
		} 
		if (ableFlagDown == true && GameObject.Find ("flagChange").gameObject.transform.localPosition.y <= 1 && !textureChanged) {
			textureChanged = true;
			Invoke ("flagUp",  1);
		} 

		// Raises the flag at 0.25 per second up to y 4.1 while turret_2_cam turns at -9 degrees
		// per second until its z angle is at most 108.
		if (ableFlagUp == true && GameObject.Find ("flagChange").gameObject.transform.localPosition.y < 4.1f) {
			GameObject.Find ("flagChange").gameObject.transform.Translate (Vector3.right * 0.25f * Time.deltaTime);
			if (GameObject.Find ("turret_2_cam").gameObject.transform.rotation.eulerAngles.z > 108) {
				GameObject.Find ("turret_2_cam").gameObject.transform.Rotate (0, 0, Time.deltaTime * (-9));
			}
		}  

		// Runs once, because chanched is set first. It saves "med_root_war", starts the stun, and
		// schedules the pumps 8 s later.
		if (ableFlagUp == true && GameObject.Find ("flagChange").gameObject.transform.localPosition.y >= 4.1f && chanched == false) {
			chanched = true;
			stopChanging ();
			GameObject.Find ("tankShotSound").gameObject.GetComponent<AudioSource>().Play ();
			adviceText.enabled = false;
			GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("med_root_war","yes");
			GameObject.Find ("Player").gameObject.GetComponent<mainScript>().showBlackText ("My mission is not over yet.", 4);
			StartSense = controller.m_MouseLook.XSensitivity;
			StartCoroutine(damagedCam());
			Invoke ("callPumps", 8);
		} 

		if (ableSmallBlurIn == true && Camera.main.GetComponent<BlurOptimized> ().blurSize <= 6) {
			Camera.main.GetComponent<BlurOptimized> ().blurSize += blurSpeed * Time.deltaTime;
		} else {
			ableSmallBlurIn = false;
			ableSmallBlurOut = true;
		}

		if (ableSmallBlurOut == true) {
			if (Camera.main.GetComponent<BlurOptimized> ().blurSize >= 0) {
				Camera.main.GetComponent<BlurOptimized> ().blurSize -= blurSpeed * Time.deltaTime;
				// Sensitivity creeps up by 0.1 per second toward normalSensitivity / 16, but
				// slowCamMode below overwrites it in the same frame while it is on.
				if (controller.m_MouseLook.XSensitivity < GameObject.Find ("Player").gameObject.GetComponent<mainScript> ().normalSensitivity / 16) {
					controller.m_MouseLook.XSensitivity += 0.1f * Time.deltaTime;
					controller.m_MouseLook.YSensitivity += 0.1f * Time.deltaTime;
				}

			} else {
				ableSmallBlurOut = false;

			}
		}

		if (slowCamMode == true) {
			controller.m_MouseLook.XSensitivity = GameObject.Find ("Player").gameObject.GetComponent<mainScript> ().normalSensitivity / 16;
			controller.m_MouseLook.YSensitivity = GameObject.Find ("Player").gameObject.GetComponent<mainScript> ().normalSensitivity / 16;
		}

	}

	/// <summary>
	/// Halves timeScale, which also slows Invoke and WaitForSeconds, and starts the cinematic
	/// objects. The try block swallows the exception from a missing object, so objects after the
	/// first missing one are skipped.
	/// </summary>
	public void slowMo(){
		if (isChanging) {
			Time.timeScale = 0.5f;
			GameObject.Find ("TerrainWar").gameObject.GetComponent<AudioSource> ().pitch = 0.5f;
			GameObject.Find ("TerrainWar").gameObject.GetComponent<AudioSource> ().volume = 0.04f;
			try{
				GameObject.Find ("planeCinematicFlag").gameObject.GetComponent<PlaneWW2> ().welcome ();
				GameObject.Find ("planeCinematicFlag2").gameObject.GetComponent<PlaneWW2> ().welcome ();
				GameObject.Find ("planeCinematicFlag3").gameObject.GetComponent<PlaneWW2> ().welcome ();
				GameObject.Find ("BigExplosionCinematicFlag").gameObject.GetComponent<explosion> ().explode = true;
			}catch(Exception){}
		}

	}

	/// <summary>
	/// Swaps in ourTexture, stops the lowering, and schedules flagUp2 one second later.
	/// </summary>
	public void flagUp(){
		if (isChanging) {
			GameObject.Find ("flagChange").gameObject.GetComponent<Renderer> ().material.mainTexture = ourTexture;
			ableFlagDown = false;
			Invoke ("flagUp2", 1);
		}
	}
	/// <summary>
	/// Starts the raise and the tank panel entry, only if the capture was not cancelled meanwhile.
	/// </summary>
	public void flagUp2(){
		if (isChanging) {
			ableTankCamEnter = true;
			ableFlagUp = true;
		}
	}

	public void ablePushOn(){
		ablePush = true;
	}

	/// <summary>
	/// Activates the pumps object, scheduled 8 s after the flag is taken.
	/// </summary>
	public void callPumps(){
		pumps.active = true;
	}

	/// <summary>
	/// Dims the ambient audio and destroys "MachineGunPivot". After 3.95 s it starts standUp and
	/// applies the stun: walk speed 1, slow look, vignette 0.4 and blur 6 easing out at 1 per
	/// second.
	/// </summary>
	public IEnumerator damagedCam()
	{

		confused = true;
		GameObject.Find ("TerrainWar").gameObject.GetComponent<AudioSource> ().pitch = 0.8f;
		GameObject.Find ("TerrainWar").gameObject.GetComponent<AudioSource> ().volume = 0.01f;
		Destroy(GameObject.Find ("MachineGunPivot").gameObject);
		yield return new WaitForSeconds (3.95f);
		StartCoroutine (standUp ());
		GameObject.Find ("stunSound").gameObject.GetComponent<AudioSource> ().Play ();
		GameObject.Find ("heartSound").gameObject.GetComponent<AudioSource> ().Play ();
		controller.m_WalkSpeed = 1;
		slowCamMode = true;
		Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled = true;
		Camera.main.GetComponent<VignetteAndChromaticAberration> ().intensity = 0.4f;
		Camera.main.GetComponent<BlurOptimized>().enabled = true;
		Camera.main.GetComponent<BlurOptimized>().blurSize = 6;
		blurSpeed = 1;
		ableSmallBlurOut = true;
		damageCamAnim = true;
		damageCamImage.active = true;
		yield return new WaitForSeconds (12);
		blurSpeed = 6;
		// Loops forever. The int overload of Random.Range excludes 10, so a blur pulse at speed 6
		// fires every 4 to 9 seconds.
		while (true) {
			blurCam ();
			yield return new WaitForSeconds (UnityEngine.Random.Range (4, 10));
		}
	}

	public void blurCam(){
		ableSmallBlurIn = true;
	}

	/// <summary>
	/// Freezes view rotation and sets pitch 0 and yaw 52. It calls disableMovement(false), plays
	/// "standingUp", and after 10 s reapplies the same angles. MouseLook.Init then re-reads the
	/// current rotations so looking resumes from the new pose before disableMovement(true) is
	/// called.
	/// </summary>
	public IEnumerator standUp()
	{
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
		controller.noRotateView = true;
		int cameraPitch = 0;
		Vector3 cameraAngles = GameObject.Find("FirstPersonCharacter").gameObject.transform.eulerAngles;
		cameraAngles.x = cameraPitch;
		GameObject.Find("FirstPersonCharacter").gameObject.transform.eulerAngles = cameraAngles;

		int playerYaw = 52;
		Vector3 playerAngles = GameObject.Find("Player").gameObject.transform.eulerAngles;
		playerAngles.y = playerYaw;
		GameObject.Find("Player").gameObject.transform.eulerAngles = playerAngles;

		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(false);

		GameObject.Find("Player").gameObject.GetComponent<Animator>().Play("standingUp");
		yield return new WaitForSeconds (10);

		int cameraPitch2 = 0;
		Vector3 cameraAngles2 = GameObject.Find("FirstPersonCharacter").gameObject.transform.eulerAngles;
		cameraAngles2.x = cameraPitch2;
		GameObject.Find("FirstPersonCharacter").gameObject.transform.eulerAngles = cameraAngles2;

		int playerYaw2 = 52;
		Vector3 playerAngles2 = GameObject.Find("Player").gameObject.transform.eulerAngles;
		playerAngles2.y = playerYaw2;
		GameObject.Find("Player").gameObject.transform.eulerAngles = playerAngles2;
		controller.m_MouseLook.Init (GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
		controller.noRotateView = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(true);

		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = false;
	}

}
