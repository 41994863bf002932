/*
 * Backs a settings menu that steps the screen resolution, toggles fullscreen, sets volume and
 * mouse sensitivity from sliders, and returns to the menu scene. Camera speed lives in
 * saveSystem's camSpeed preference: Start applies it to the player's FirstPersonController,
 * camSpeed stores slider times four, and Update shows it divided by four.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public class screenSettings : MonoBehaviour {
	public Resolution[] resolutions;
	public int nowResolution;
	public FirstPersonController controller;

	/// <summary>
	/// Awake fills resolutions before any Start runs; the stepping methods read Screen.resolutions
	/// afresh.
	/// </summary>
	public virtual void Awake() { resolutions = Screen.resolutions; }

	public virtual void Start() {
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		GameObject.Find("resolutionTab").gameObject.GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((object) Screen.width, " X "), (object) Screen.height);
		GameObject.Find("fullScreenToggle").gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = Screen.fullScreen;
		controller.m_MouseLook.XSensitivity = GameObject.Find("Player").gameObject.GetComponent<saveSystem>().readFloat("camSpeed");
		controller.m_MouseLook.YSensitivity = GameObject.Find("Player").gameObject.GetComponent<saveSystem>().readFloat("camSpeed");
	}

	public virtual void Update() {
		// Runs every frame, so the slider always mirrors the saved value: a stored 8 shows as 2.
		GameObject.Find("speedSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value = GameObject.Find("Player").gameObject.GetComponent<saveSystem>().readFloat("camSpeed") / 4;
	}
	public virtual void prevResolution() {
		Resolution[] resolutions = Screen.resolutions;
		nowResolution = updateRes();
		// Index 0 has no smaller entry; from index 3 the screen is set to entry 2.
		if (nowResolution <= 0) return;
		GameObject.Find("resolutionTab").gameObject.GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((object) resolutions[nowResolution - 1].width, " X "), (object) resolutions[nowResolution - 1].height);
		print(nowResolution);
		Screen.SetResolution(resolutions[nowResolution - 1].width, resolutions[nowResolution - 1].height, Screen.fullScreen);
	}
	public virtual void nextResolution() {
		Resolution[] resolutions = Screen.resolutions;
		nowResolution = updateRes();
		// Stops at the last index: with 6 entries, index 4 steps to 5, and from 5 nothing happens.
		if (nowResolution >= resolutions.Length - 1) return;
		GameObject.Find("resolutionTab").gameObject.GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((object) resolutions[nowResolution + 1].width, " X "), (object) resolutions[nowResolution + 1].height);
		print(nowResolution);
		Screen.SetResolution(resolutions[nowResolution + 1].width, resolutions[nowResolution + 1].height, Screen.fullScreen);
	}
	public virtual void toFullscreen() { Screen.fullScreen = !Screen.fullScreen; }
    public virtual void volume() { AudioListener.volume = GameObject.Find("volumeSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value * 4; }
    public virtual void camSpeed() {
		// Both axes get slider times four. mainScript's normalSensitivity is kept in step, and the
		// value is persisted so that Start and Update read it back.
		controller.m_MouseLook.XSensitivity = GameObject.Find("speedSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value * 4;
		controller.m_MouseLook.YSensitivity = GameObject.Find("speedSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value * 4;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().normalSensitivity = controller.m_MouseLook.XSensitivity;
		GameObject.Find("Player").gameObject.GetComponent<saveSystem>().saveFloat("camSpeed", GameObject.Find("speedSlider").gameObject.GetComponent<UnityEngine.UI.Slider>().value * 4);
	}

	public virtual int updateRes() {
		Resolution[] resolutions = Screen.resolutions;
		int setRes = 0;
		// Later matches overwrite earlier ones, so the last matching index is returned; with no
		// match the result is 0.
		for (int num = 0; num < resolutions.Length; num++)
			if (resolutions[num].width == Screen.width && resolutions[num].height == Screen.height) {
				setRes = num;
				print(setRes);
			}
		return setRes;
	}

	public virtual void toMainMenu() {
		// Time scale and audio pause are reset so the loaded menu runs unpaused.
		Application.LoadLevelAsync("Menu");
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	public virtual void exitHover() {
		// Scale 0.5 marks the resting state: a hover enlarges the button to 0.55 with a sound, and
		// the next call shrinks it back.
		if (GameObject.Find("ExitToMenu").gameObject.transform.localScale == new Vector3(0.5f, 0.5f, 1)) {
			GameObject.Find("ExitToMenu").gameObject.GetComponent<AudioSource>().Play();
			GameObject.Find("ExitToMenu").gameObject.transform.localScale = new Vector3(0.55f, 0.55f, 1);
		} else GameObject.Find("ExitToMenu").gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
	}
}
