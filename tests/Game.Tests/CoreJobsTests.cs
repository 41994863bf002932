/*
 * Each test runs on the rig PlayerRig builds, with the player carrying FirstPersonController,
 * saveSystem and customCursor and the pause menu carrying screenSettings, and checks what pausing,
 * frame-rate scaling, the menu settings, the save keys and a few level scripts change. The static
 * properties look the components up on every read, so after PlayerLoop.Reset and PlayerRig.Build
 * they return the new player's. Settings are changed by setting a slider value and then calling
 * the screenSettings method for it. Time advances by Run, or by PlayerLoop.Run with an explicit
 * step where the frame rate matters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// Core: pause, resolution scaling, pause-menu settings, save system, scene helpers.
public class CoreJobsTests : GameTest {
	static FirstPersonController Controller { get { return PlayerRig.player.GetComponent<FirstPersonController>(); } }
	static saveSystem Save { get { return PlayerRig.player.GetComponent<saveSystem>(); } }
	static screenSettings Settings { get { return PlayerRig.pauseMenu.GetComponent<screenSettings>(); } }
	static T UI<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void PauseStopsTimeAudioShowsMenuAndCursorThenPauseAgainRestores() {
		// The hud is tagged "overlay"; pausing hides it and pausing again shows it.
		var hud = new GameObject("hud") { tag = "overlay" };
		var cursor = PlayerRig.player.GetComponent<customCursor>();
		// Seven values in one value tuple, so each Assert.Equal compares them element by element
		// in one go.
		System.Func<object> state = () => (Time.timeScale, AudioListener.pause, PlayerRig.pauseMenu.activeSelf, cursor.enabled, Cursor.lockState, hud.activeSelf, Controller.enabled);
		Run(4);

		Tap("Pause");
		// Paused: time stopped, audio paused, menu and custom cursor on, cursor free, hud hidden,
		// controller off.
		Assert.Equal((0f, true, true, true, CursorLockMode.None, false, false), state());
		Tap("Pause");
		Assert.Equal((1f, false, false, false, CursorLockMode.Locked, true, true), state());
	}

	[Fact]
	public void PauseDuringBlackTextHoldsItAndLeavesMovementToTheText() {
		Run(1.5f);
		Tap("Pause");
		// The opening line still shows after 5 s paused: with timeScale 0, Frame sets deltaTime to
		// dt × 0, so Time.time does not move.
		Run(5);
		Assert.Equal("black text: I want some milk.\n", PlayerRig.Seen());

		Tap("Pause");
		// Unpausing leaves the controller off while the text runs; 2.5 s later the text is gone
		// and the controller is on.
		Assert.False(Controller.enabled);
		Run(2.5f);
		Assert.Equal("", PlayerRig.Seen());
		Assert.True(Controller.enabled);
	}

	[Fact]
	public void LowFpsStepsQualityDownThenResolutionToSeventyPercentUntilWakeUpRestores() {
		PlayerRig.main.ScaleSystemOn = true;
		Image crosshair = PlayerRig.main.crosshair;
		// 130 frames of 0.1 s, 10 fps: after 13 s the quality is down to level 0 and the width is
		// still 1920.
		PlayerLoop.Run(13, 0.1f);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(1920, Screen.width);

		PlayerLoop.Run(3, 0.1f);
		// 1824 × 1026 is 95 % of 1920 × 1080.
		Assert.Equal(new[] { 1824, 1026 }, new[] { Screen.width, Screen.height });
		PlayerLoop.Run(24, 0.1f);
		// 24 s more reach 1343 × 755, one pixel under 70 % on each side (1344 × 756), and the
		// crosshair's width drops from 100 to 70.
		Assert.Equal(new[] { 1343, 755 }, new[] { Screen.width, Screen.height });
		Assert.Equal(70, crosshair.rectTransform.sizeDelta.x, 3);

		// The wake-up in bed (bedRespawn) restores the picture and turns the scaling off.
		new GameObject("bed").AddComponent<bedRespawn>();
		Run(12);
		Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(100, crosshair.rectTransform.sizeDelta.x, 3);
		// Four more seconds at 10 fps leave quality at 5, so the scaling stays off.
		PlayerLoop.Run(4, 0.1f);
		Assert.Equal(5, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void PauseMenuSettingsSetScreenSoundCameraSpeedAndExitToMenu() {
		Run(0.5f);
		Tap("Pause");
		// The menu shows the current resolution, with the fullscreen toggle on.
		Assert.Equal("1920 X 1080", UI<Text>("resolutionTab").text);
		Assert.True(UI<Toggle>("fullScreenToggle").isOn);

		Settings.toFullscreen();
		Assert.False(Screen.fullScreen);
		UI<Slider>("volumeSlider").value = 0.25f;
		Settings.volume();
		// The slider at 0.25 and volume() still leave AudioListener.volume at 1.
		Assert.Equal(1, AudioListener.volume);
		UI<Slider>("speedSlider").value = 0.75f;
		Settings.camSpeed();
		// The speed slider at 0.75 gives 3 to both mouse-look sensitivities, to normalSensitivity
		// and to the saved "camSpeed".
		Assert.Equal(3, Controller.m_MouseLook.XSensitivity);
		Assert.Equal(3, Controller.m_MouseLook.YSensitivity);
		Assert.Equal(3, PlayerRig.main.normalSensitivity);
		Assert.Equal(3, PlayerPrefs.GetFloat("camSpeed"));

		GameObject exit = GameObject.Find("ExitToMenu");
		// exitHover toggles: the first call grows the button to 0.55 with a sound, the second
		// shrinks it to 0.5.
		Settings.exitHover();
		Assert.Equal(0.55f, exit.transform.localScale.x);
		Assert.True(exit.GetComponent<AudioSource>().isPlaying);
		Settings.exitHover();
		Assert.Equal(0.5f, exit.transform.localScale.x);

		Settings.toMainMenu();
		// "Menu" alone is recorded, and time and audio run again.
		Assert.Equal(new object[] { "Menu" }, SceneManager.loaded);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void ResolutionButtonsWalkTheListAndStopAtBothEnds() {
		Run(0.5f);
		Tap("Pause");
		Text tab = UI<Text>("resolutionTab");
		// The list walked here runs 1280 × 720, 1600 × 900, 1920 × 1080; next at the top and prev
		// at the bottom keep the current entry.
		Settings.nextResolution();
		Assert.Equal("1920 X 1080", tab.text);
		Assert.Equal(1920, Screen.width);

		Settings.prevResolution();
		Settings.prevResolution();
		Assert.Equal("1280 X 720", tab.text);
		Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
		Settings.prevResolution();
		Assert.Equal("1280 X 720", tab.text);
		Assert.Equal(1280, Screen.width);

		Settings.nextResolution();
		Assert.Equal("1600 X 900", tab.text);
		Assert.Equal(new[] { 1600, 900 }, new[] { Screen.width, Screen.height });
	}

	[Fact]
	public void FirstRunSetsCameraSpeedAndProgressAndSpeedSurviveARestart() {
		Run(0.5f);
		// A first run stores camSpeed 2.
		Assert.Equal(2, Save.readFloat("camSpeed"));
		Save.save("office_root_door", "yes");
		Tap("Pause");
		UI<Slider>("speedSlider").value = 0.75f;
		Settings.camSpeed();

		// A fresh start of the program reads the save file.
		PlayerLoop.Reset();
		// Reset leaves PlayerPrefs untouched; its path is set to prefsFile before Build, so the
		// new rig reads from that file.
		PlayerPrefs.path = prefsFile;
		PlayerRig.Build();
		Run(0.5f);
		// Both the door key and the camera speed 3 come back, and opening the menu applies 3 to
		// mouse look.
		Assert.Equal("yes", Save.read("office_root_door"));
		Assert.Equal(3, Save.readFloat("camSpeed"));
		Tap("Pause");
		Assert.Equal(3, Controller.m_MouseLook.XSensitivity);
		Assert.Equal(3, Controller.m_MouseLook.YSensitivity);
	}

	[Fact]
	public void FirstTimeAndOneEndingFollowTheKeysAndClearKeepsCameraSpeed() {
		GameObject window = new GameObject("clearWindow");
		window.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		var yes = PlayerRig.Child("Yes", window).AddComponent<clearWindowButton>();
		yes.saveSystemObj = PlayerRig.player;
		yes.blackScreen = new GameObject("blackScreen");
		yes.blackScreen.AddComponent<Animator>();
		Run(0.5f);
		// Before any key is saved isFirstTime gives "yes" and isOneEnding "no"; both answer with
		// strings.
		Assert.Equal("yes", Save.isFirstTime());
		Assert.Equal("no", Save.isOneEnding());

		// Saving "start_keys" ends the first time; "other_stuck" then counts as one ending.
		Save.save("start_keys", "yes");
		Assert.Equal("no", Save.isFirstTime());
		Assert.Equal("no", Save.isOneEnding());
		Save.save("other_stuck", "yes");
		Assert.Equal("yes", Save.isOneEnding());

		// pushYes clears progress: first time again, no ending, camSpeed 2.
		yes.pushYes();
		Assert.Equal("yes", Save.isFirstTime());
		Assert.Equal("no", Save.isOneEnding());
		Assert.Equal(2, Save.readFloat("camSpeed"));
	}

	[Fact]
	public void LoadComponentsActivatesChildrenOneByOneSkippingDenyAutoLoad() {
		GameObject level = new GameObject("level");
		GameObject loader = PlayerRig.Child("loader", level);
		loader.SetActive(false);
		loader.AddComponent<loadComponents>().timeForLoading = 3;
		GameObject a = PlayerRig.Child("a", loader), b = PlayerRig.Child("b", loader), c = PlayerRig.Child("c", loader);
		b.AddComponent<denyAutoLoad>();
		c.AddComponent<loadComponents>(); // a loader inside: its children share the outer one's step
		GameObject c1 = PlayerRig.Child("c1", c), c2 = PlayerRig.Child("c2", c);
		foreach (var g in new[] { a, b, c, c1, c2 }) g.SetActive(false);
		loader.SetActive(true);

		// a is on after 0.5 s and c still off at 2.0 s; at 2.3 s c and c1 are on but c2 is not; at
		// 3.0 s c2 is on too, and b, with denyAutoLoad, stays off throughout.
		Run(0.5f);
		Assert.Equal(new[] { true, false, false }, new[] { a.activeSelf, b.activeSelf, c.activeSelf });
		Run(1.5f);
		Assert.False(c.activeSelf);
		Run(0.3f);
		Assert.Equal(new[] { true, true, false }, new[] { c.activeSelf, c1.activeSelf, c2.activeSelf });
		Run(0.7f);
		Assert.Equal(new[] { true, false, true, true }, new[] { a.activeSelf, b.activeSelf, c.activeSelf, c2.activeSelf });
	}

	[Fact]
	public void FarObjectsSwitchOffUntilTheLibraryDoorIsOpen() {
		GameObject room = new GameObject("room"), lamp = new GameObject("lamp");
		var active = room.AddComponent<activeObjects>();
		// The lamp is switched with a distance of 5.
		active.activeDistance = 5;
		active.tm = new[] { lamp };
		GameObject door = PlayerRig.Box("Door_Lib", new Vector3(0, 0.5f, 4), new Vector3(1, 2, 0.2f));
		door.AddComponent<AudioSource>();
		door.AddComponent<cinemaExitDoor>();
		PlayerRig.StandAndLook(new Vector3(0, 0, 20), door);
		// At z 20 the lamp is off and at z 2.5 on; after Interact at the library door, going back
		// to z 20 leaves it on.
		Run(0.2f);
		Assert.False(lamp.activeSelf);

		PlayerRig.StandAndLook(new Vector3(0, 0, 2.5f), door);
		Run(0.2f);
		Assert.True(lamp.activeSelf);
		Tap("Interact");
		PlayerRig.StandAndLook(new Vector3(0, 0, 20), door);
		Run(0.2f);
		Assert.True(lamp.activeSelf);
	}

	[Fact]
	public void BakedLightHidesLowFpsWarnsOnceAndPlayerPushesBodies() {
		GameObject baked = new GameObject("bakedLight");
		baked.AddComponent<bakedLight>();
		// The 2 × 2 × 2 trigger at z 10 holds the player when standing at z 10 and not at z 20.
		PlayerRig.Box("slowZone", new Vector3(0, 0, 10), new Vector3(2, 2, 2), true).AddComponent<godSaveFps>();
		GameObject crate = PlayerRig.Box("crate", new Vector3(0, 0, 1.2f), Vector3.one);
		crate.AddComponent<Rigidbody>().useGravity = false;
		PlayerRig.player.AddComponent<CharacterPush>();
		// Moves the player and runs the given seconds at the given frame step: 1/60 is 60 fps,
		// 1/15 is 15 fps.
		void StandFor(float z, float seconds, float step) {
			PlayerRig.player.transform.position = new Vector3(0, 0, z);
			PlayerLoop.Run(seconds, step);
		}
		StandFor(20, 0.1f, 1 / 60f);
		StandFor(10, 0.2f, 1 / 60f);
		// At 60 fps, entering the zone switches bakedLight off and shows no text.
		Assert.False(baked.activeSelf);
		Assert.Equal("", PlayerRig.Seen());

		StandFor(20, 0.2f, 1 / 15f);
		StandFor(10, 0.2f, 1 / 15f);
		// At 15 fps the warning shows; after 3.6 s outside and re-entering, nothing shows again.
		Assert.Equal("black text: God, save my frame rate.\n", PlayerRig.Seen());
		StandFor(20, 3.6f, 1 / 15f);
		StandFor(10, 0.2f, 1 / 15f);
		Assert.Equal("", PlayerRig.Seen());

		PlayerRig.StandAndLook(Vector3.zero, crate);
		Input.SetAxis("Vertical", 1);
		Run(0.2f);
		// The crate, 1.2 ahead with gravity off, gets a positive z velocity and passes z 1.5 after
		// 0.2 s of walking forward.
		Assert.True(crate.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.True(crate.transform.position.z > 1.5f);
	}
}
