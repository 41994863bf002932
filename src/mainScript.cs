/*
 * Runs the presentation side of a first-person scene: full-screen text cards that hide the world,
 * fading credits and captions, background music, pausing, and an automatic quality and resolution
 * scaler. Each frame, Update casts a ray from the screen centre and writes what it hits into the
 * static target fields. It also picks a footstep index from the tag of the ground below and
 * toggles pause. A text card switches the camera to blackCullingMask and disables the
 * FirstPersonController, then schedules BackOnPrev and BackOn through Invoke to undo both. Credit,
 * caption and last-words sequences chain coroutines through Invoke or waits and all share
 * creditsText and its alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class mainScript : MonoBehaviour {
	public Text adviceText;
	public Text creditsText;
	public Transform playerObject;
	/// <summary>
	/// The default renders every layer except 30, and blackCullingMask renders only layer 8, so
	/// swapping between them shows or hides the world.
	/// </summary>
	public LayerMask everythingCullingMask = ~(1 << 30);
	public LayerMask blackCullingMask = 1 << 8;
	public GameObject creditsObject;
	public Text blackText;
	public Text retroText;
	public Text fps;
	public AudioClip deskBell;
	public AudioClip background;
	public AudioSource deskBellSound;
	public AudioSource bgMusic;
	public Image crosshair;
	public GameObject pauseMenu;
	[System.NonSerialized]
	public static object target;
	[System.NonSerialized]
	public static object targetHit;
	/// <summary>
	/// Holds the camera clear flags that showBlackText saves, which BackOn casts back and restores.
	/// </summary>
	public object prevFlag;
	/// <summary>
	/// Records whether movement was enabled at pause time, so resuming does not turn on a
	/// controller that was already off.
	/// </summary>
	public bool isNeedToFreezeCam;
	public GameObject[] overlay;
	public FirstPersonController controller;
	public bool discardCamera;
	public object targetObj;
	public bool playtest;
	public bool isText;
	public float normalSensitivity;
	public float startXresolution;
	public float startYresolution;
	public float startQlevel;
	/// <summary>
	/// Fraction of the start resolution; downScale lowers it by 0.05 per step and upScale resets it
	/// to 1.
	/// </summary>
	public float resolutionMultipler;
	public float startCrosshair;
	/// <summary>
	/// Cooldown flag: Update clears it when it starts downScale, and the coroutine sets it again
	/// after its 3-second wait.
	/// </summary>
	public bool ableScaleRes = true;
	public bool ScaleSystemOn;
	public float fpsNum;
	public float beforeMenuResX;
	public float beforeMenuResY;
	public bool ableCriticalText;

	public void Awake() {
		// Needs at least three AudioSource components on this object, taken in component order:
		// index 1 plays music and index 2 plays the bell.
		deskBellSound = GetComponents<AudioSource>()[2];
		bgMusic = GetComponents<AudioSource>()[1];
	}

	/// <summary>
	/// Records the baseline resolution, quality level and crosshair size that upScale and pausing
	/// return to.
	/// </summary>
	public IEnumerator Start() {
		normalSensitivity = gameObject.GetComponent<FirstPersonController>().m_MouseLook.XSensitivity;
		AudioListener.volume = 2;
		startXresolution = Screen.width;
		startYresolution = Screen.height;
		startQlevel = QualitySettings.GetQualityLevel();
		resolutionMultipler = 1;
		startCrosshair = crosshair.rectTransform.sizeDelta.x;

		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();

		((ColorCorrectionCurves)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(ColorCorrectionCurves))).enabled = false;

		// The scene starts with only layer 8 visible; the opening card's BackOn restores the full
		// mask.
		Camera.main.cullingMask = blackCullingMask;
		if (!playtest) playBgMusic(background, 0.03f);

		yield return new WaitForSeconds(1);

		showBlackText("I want some milk.", 2.5f);
	}

	public void Update() {
		Cursor.visible = false;
		// Instantaneous rate from the last frame: a deltaTime of 0.025 gives 40, which is under 50
		// and starts a downScale step if scaling is on.
		fpsNum = 1 / Time.deltaTime;
		fps.text = Screen.width + " : " + Screen.height + ", level: " + QualitySettings.GetQualityLevel().ToString() + ", able: " + ScaleSystemOn;

		// Because WaitForSeconds uses scaled time, the cooldown does not run out while timeScale
		// is 0.
		if (ScaleSystemOn == true && ableScaleRes == true && fpsNum < 50) {
			ableScaleRes = false;
			StartCoroutine(downScale());
		}

		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
		// While the pause menu is shown, only target is cleared, and targetHit and targetObj keep
		// their last values; a ray that hits nothing leaves all three unchanged.
		if (pauseMenu.active == false) {
			if (Physics.Raycast(ray, out hit) && hit.collider != null) {
				if (!isText) {
					target = hit.collider.name;
					targetHit = hit.point;
					targetObj = hit.collider;
				} else {
					target = null;
					targetHit = null;
					targetObj = null;
				}
			}
		} else {
			target = null;
		}

		RaycastHit groundHit;
		string matDependSound = null;

		// Casts straight down from this object; the hit collider's tag selects the footstep set.
		if (Physics.Raycast(transform.position, -Vector3.up, out groundHit)) {
			if (groundHit.collider != null)
				matDependSound = groundHit.collider.tag;
		} else {
			matDependSound = null;
		}

		// A null tag or any tag not listed matches no case, so soundStep keeps its previous value.
		switch (matDependSound) {
			case "Untagged": controller.soundStep = 0; break;
			case "MetalGround": controller.soundStep = 3; break;
			case "stone": controller.soundStep = 6; break;
			case "sand": controller.soundStep = 9; break;
		}

		if (Input.GetButtonDown("Pause")) {
			// timeScale 0 doubles as the paused state, so the same button pauses and resumes.
			if (Time.timeScale != 0) {
				isNeedToFreezeCam = (GetComponent("FirstPersonController") as MonoBehaviour).enabled;
				Time.timeScale = 0;
				AudioListener.pause = true;
				disableMovement(false);
				(GetComponent("customCursor") as MonoBehaviour).enabled = true;
				Cursor.lockState = CursorLockMode.None;
				pauseMenu.active = true;

				// Saves the current, possibly downscaled resolution so resuming can return to it
				// after the menu is shown at the start resolution.
				beforeMenuResX = Screen.width;
				beforeMenuResY = Screen.height;
				Screen.SetResolution((int)startXresolution, (int)startYresolution, true);
				// FindGameObjectsWithTag returns only active objects, so this array holds exactly
				// the overlays hidden here, and resuming reactivates the same set.
				overlay = GameObject.FindGameObjectsWithTag("overlay");
				foreach (GameObject other_go in overlay) {
					other_go.active = false;
				}
			} else {
				Time.timeScale = 1;
				AudioListener.pause = false;
				if (isNeedToFreezeCam == true)
					disableMovement(true);
				(GetComponent("customCursor") as MonoBehaviour).enabled = false;
				Cursor.lockState = CursorLockMode.Locked;
				pauseMenu.active = false;
				Screen.SetResolution((int)beforeMenuResX, (int)beforeMenuResY, true);
				foreach (GameObject other_go in overlay) {
					other_go.active = true;
				}
			}
		}
	}

	/// <summary>
	/// Lowers the quality level one step at a time until it reaches 0, and only then shrinks the
	/// resolution in 5% steps. The width check runs before each step, so a width at 75% of the
	/// start still passes and the last step can land near 70%. The crosshair shrinks by the same
	/// multiplier to keep its size on screen.
	/// </summary>
	public IEnumerator downScale() {
		if (QualitySettings.GetQualityLevel() > 0) {
			QualitySettings.DecreaseLevel(true);
		} else if (Screen.width / startXresolution > 0.7f) {
			resolutionMultipler -= 0.05f;
			Screen.SetResolution((int)(resolutionMultipler * startXresolution), (int)(resolutionMultipler * startYresolution), true);
			crosshair.rectTransform.sizeDelta = new Vector2(resolutionMultipler * startCrosshair, resolutionMultipler * startCrosshair);
		}

		yield return new WaitForSeconds(3);
		ableScaleRes = true;
	}

	/// <summary>
	/// Keeps ScaleSystemOn false during the 3-second wait so Update cannot downscale again before
	/// the frame rate settles at full settings.
	/// </summary>
	public IEnumerator upScale() {
		ScaleSystemOn = false;
		resolutionMultipler = 1;
		Screen.SetResolution((int)startXresolution, (int)startYresolution, true);
		crosshair.rectTransform.sizeDelta = new Vector2(resolutionMultipler * startCrosshair, resolutionMultipler * startCrosshair);
		QualitySettings.SetQualityLevel((int)startQlevel, true);

		yield return new WaitForSeconds(3);
		ScaleSystemOn = true;
		ableScaleRes = true;
	}

	/// <summary>
	/// Only stops new steps from starting; a downScale coroutine already running still finishes.
	/// </summary>
	public void disableScale() {
		ScaleSystemOn = false;
	}

	/// <summary>
	/// Saves the clear flags before forcing SolidColor so BackOn can restore them. BackOnPrev runs
	/// 0.1 s before BackOn: with a time of 2.5, movement returns at 2.4 s and the world at 2.5 s,
	/// in scaled time.
	/// </summary>
	public void showBlackText(object text, float time) {
		prevFlag = Camera.main.clearFlags;
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		crosshair.enabled = false;
		adviceText.enabled = false;
		blackText.enabled = true;
		Cursor.visible = false;
		// Any exception from looking up the effect is swallowed, so the card still shows if the
		// object or component is absent.
		try {
			((ColorCorrectionCurves)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(ColorCorrectionCurves))).enabled = false;
		} catch (System.Exception) {
		}

		deskBellSound.Play();
		blackText.text = (string)text;
		(GetComponent("FirstPersonController") as MonoBehaviour).enabled = false;
		Camera.main.cullingMask = blackCullingMask;
		Invoke("BackOnPrev", time - 0.1f);
		Invoke("BackOn", time);
	}

	/// <summary>
	/// Does not save prevFlag, so BackOn restores whatever clear flags the last showBlackText
	/// stored; BackOn also resets the text to white and the background to black.
	/// </summary>
	public void showWhiteText(object text, float time) {
		crosshair.enabled = false;
		adviceText.enabled = false;
		blackText.color = Color.black;
		blackText.enabled = true;
		Cursor.visible = false;

		deskBellSound.Play();
		blackText.text = (string)text;
		(GetComponent("FirstPersonController") as MonoBehaviour).enabled = false;
		Camera.main.backgroundColor = Color.white;
		Camera.main.cullingMask = blackCullingMask;

		Invoke("BackOnPrev", time - 0.1f);
		Invoke("BackOn", time);
	}

	/// <summary>
	/// Must be started with StartCoroutine; it unmutes the first AudioSource on this object for 2
	/// s.
	/// </summary>
	public IEnumerator showRetroText(object text, float time) {
		gameObject.GetComponent<AudioSource>().mute = false;
		crosshair.enabled = false;
		adviceText.enabled = false;
		retroText.enabled = true;
		Cursor.visible = false;

		deskBellSound.Play();
		retroText.text = (string)text;
		(GetComponent("FirstPersonController") as MonoBehaviour).enabled = false;
		Camera.main.cullingMask = blackCullingMask;

		Invoke("BackOnPrev", time - 0.1f);
		Invoke("BackOn", time);
		yield return new WaitForSeconds(2);
		gameObject.GetComponent<AudioSource>().mute = true;
	}

	public void BackOnPrev() {
		(GetComponent("FirstPersonController") as MonoBehaviour).enabled = true;
	}

	/// <summary>
	/// When discardCamera is true, only the text is hidden, and the world mask, crosshair and clear
	/// flags stay as the card left them.
	/// </summary>
	public void BackOn() {
		blackText.enabled = false;
		retroText.enabled = false;
		blackText.color = Color.white;
		Camera.main.backgroundColor = Color.black;
		if (discardCamera == false) {
			Camera.main.cullingMask = everythingCullingMask;
			crosshair.enabled = true;
			Camera.main.clearFlags = (CameraClearFlags)prevFlag;
			try {
				((ColorCorrectionCurves)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(ColorCorrectionCurves))).enabled = true;
			} catch (System.Exception) {
			}
		}
	}

	/// <summary>
	/// vol goes through Convert.ToSingle, so any boxed numeric type works, such as the 0.03f from
	/// Start.
	/// </summary>
	public void playBgMusic(object source, object vol) {
		bgMusic.mute = false;
		bgMusic.loop = true;
		bgMusic.clip = (AudioClip)source;
		bgMusic.volume = System.Convert.ToSingle(vol);
		bgMusic.Play();
	}

	/// <summary>
	/// Lowers the volume by 0.01 every 0.1 s, so from 0.03 it stops after about three steps, once
	/// the volume is no longer above 0.
	/// </summary>
	public IEnumerator muteMusic() {
		while (bgMusic.volume > 0) {
			yield return new WaitForSeconds(0.1f);
			bgMusic.volume = bgMusic.volume - 0.01f;
		}
	}

	/// <summary>
	/// The argument is the enabled state: true turns movement on and false turns it off.
	/// </summary>
	public void disableMovement(object what) {
		(GetComponent("FirstPersonController") as MonoBehaviour).enabled = (bool)what;
	}

	/// <summary>
	/// Fades in from the current alpha by 0.01 every 0.02 s, about 2 s from zero, holds for 4 s,
	/// then fades out for about 2 s. The roughly 8 s total fits inside the 14 s Invoke spacing used
	/// by the credit chains.
	/// </summary>
	public IEnumerator showCredits(object text) {
		creditsText.enabled = true;
		creditsText.text = (string)text;

		while (creditsText.color.a < 1) {
			float alpha = creditsText.color.a + 0.01f;
			Color color = creditsText.color;
			color.a = alpha;
			creditsText.color = color;
			yield return new WaitForSeconds(0.02f);
		}

		yield return new WaitForSeconds(4);
		StartCoroutine(hideCredits());
	}

	/// <summary>
	/// Identical to showCredits; only the chain that starts it differs.
	/// </summary>
	public IEnumerator showCreditsBlack(object text) {
		creditsText.enabled = true;
		creditsText.text = (string)text;

		while (creditsText.color.a < 1) {
			float alpha = creditsText.color.a + 0.01f;
			Color color = creditsText.color;
			color.a = alpha;
			creditsText.color = color;
			yield return new WaitForSeconds(0.02f);
		}

		yield return new WaitForSeconds(4);
		StartCoroutine(hideCredits());
	}

	/// <summary>
	/// Leaves the text enabled at an alpha of 0 or just below, and the next fade-in starts from
	/// there.
	/// </summary>
	public IEnumerator hideCredits() {
		while (creditsText.color.a > 0) {
			float alpha = creditsText.color.a - 0.01f;
			Color color = creditsText.color;
			color.a = alpha;
			creditsText.color = color;
			yield return new WaitForSeconds(0.02f);
		}
	}

	/// <summary>
	/// Centres the credits object horizontally, then shows five cards 14 s apart by chaining Invoke
	/// calls by method name.
	/// </summary>
	public void showCreditsBlackStart() {
		crosshair.enabled = false;

		Vector3 creditsPosition = creditsObject.gameObject.transform.localPosition;
		creditsPosition.x = 0;
		creditsObject.gameObject.transform.localPosition = creditsPosition;

		StartCoroutine(showCreditsBlack("\"Katharsis\" by Anon."));
		Invoke("showCreditsBlack2", 14);
	}

	public void showCreditsBlack2() {
		StartCoroutine(showCreditsBlack("Music\nSam Porter\nTri-Tachyon"));
		Invoke("showCreditsBlack3", 14);
	}

	public void showCreditsBlack3() {
		StartCoroutine(showCreditsBlack("Models\nBowler Cap - Microsoft\nCaged lamp - meshartist01\nProjectors - Game Props\nPlanks Of Wood - Lena Ortiz\nLever - modeler_two\nLoudspeaker - user_three\nSupracio - Mark Fields"));
		Invoke("showCreditsBlack4", 14);
	}

	public void showCreditsBlack4() {
		StartCoroutine(showCreditsBlack("Pump Jack - artist_four\nGaz Station - Paul Henderson\nWood Table - user_five\nCom Table Mic - Game Props\nMilitary Radio - user_six\nCobra Town Antenna 01 - Game Props\nProjector Polycount - Tom Becker"));
		Invoke("showCreditsBlack5", 14);
	}

	public void showCreditsBlack5() {
		StartCoroutine(showCreditsBlack("Adventure Map - user_seven\nOld Book - user.eight\nMini Nuke - user_nine"));
	}

	/// <summary>
	/// Runs the same five-card chain without moving the credits object or hiding the crosshair.
	/// </summary>
	public void showCreditsStart() {
		StartCoroutine(showCredits("\"Katharsis\" by Anon."));
		Invoke("showCredits2", 14);
	}

	public void showCredits2() {
		StartCoroutine(showCredits("Music\nSam Porter\nTri-Tachyon"));
		Invoke("showCredits3", 14);
	}

	public void showCredits3() {
		StartCoroutine(showCredits("Models\nBowler Cap - Microsoft\nCaged lamp - meshartist01\nProjectors - Game Props\nPlanks Of Wood - Lena Ortiz\nLever - modeler_two\nLoudspeaker - user_three\nSupracio - Mark Fields"));
		Invoke("showCredits4", 14);
	}

	public void showCredits4() {
		StartCoroutine(showCredits("Pump Jack - artist_four\nGaz Station - Paul Henderson\nWood Table - user_five\nCom Table Mic - Game Props\nMilitary Radio - user_six\nCobra Town Antenna 01 - Game Props\nProjector Polycount - Tom Becker"));
		Invoke("showCredits5", 14);
	}

	public void showCredits5() {
		StartCoroutine(showCredits("Adventure Map - user_seven\nOld Book - user.eight\nMini Nuke - user_nine"));
	}

	/// <summary>
	/// BackOn sets blackText back to opaque white, which undoes this fade.
	/// </summary>
	public IEnumerator blackTextHide() {
		while (blackText.color.a > 0) {
			float alpha = blackText.color.a - 0.01f;
			Color color = blackText.color;
			color.a = alpha;
			blackText.color = color;
			yield return new WaitForSeconds(0.02f);
		}
	}

	/// <summary>
	/// Disables movement around the move, then re-initialises MouseLook from the new transforms so
	/// its stored rotations match the new facing.
	/// </summary>
	public void teleport(GameObject parent, Vector3 position, Vector3 lookPosition) {
		disableMovement(false);
		transform.parent = parent.gameObject.transform;
		transform.localPosition = position;
		transform.eulerAngles = lookPosition;
		controller.m_MouseLook.Init(GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
		disableMovement(true);
	}

	/// <summary>
	/// Starts a line every 16 s, and each showCustomText lasts about 10 s, so consecutive fades do
	/// not overlap.
	/// </summary>
	public IEnumerator showLastWords(string[] text) {
		for (int i = 0; i < text.Length; i++) {
			StartCoroutine(showCustomText(text[i]));
			yield return new WaitForSeconds(16);
		}
	}

	public IEnumerator showLastWordsBlack(string[] text) {
		for (int i = 0; i < text.Length; i++) {
			StartCoroutine(showCustomTextBlack(text[i]));
			yield return new WaitForSeconds(16);
		}
	}

	/// <summary>
	/// The fade-in takes about 2 s from zero and hideCredits fades out over about 2 s more.
	/// </summary>
	public IEnumerator showCustomText(object text) {
		// show custom text for 6s and hide
		creditsText.enabled = true;
		creditsText.text = (string)text;

		while (creditsText.color.a < 1) {
			float alpha = creditsText.color.a + 0.01f;
			Color color = creditsText.color;
			color.a = alpha;
			creditsText.color = color;
			yield return new WaitForSeconds(0.02f);
		}

		yield return new WaitForSeconds(6);
		StartCoroutine(hideCredits());
	}

	/// <summary>
	/// Identical to showCustomText; showLastWordsBlack uses it.
	/// </summary>
	public IEnumerator showCustomTextBlack(object text) {
		creditsText.enabled = true;
		creditsText.text = (string)text;

		while (creditsText.color.a < 1) {
			float alpha = creditsText.color.a + 0.01f;
			Color color = creditsText.color;
			color.a = alpha;
			creditsText.color = color;
			yield return new WaitForSeconds(0.02f);
		}

		yield return new WaitForSeconds(6);
		StartCoroutine(hideCredits());
	}

	public void Main() {
	}
}
