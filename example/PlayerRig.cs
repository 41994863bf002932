using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

// Unity's part for a level: the player rig that every level's scene holds, built as the scene has it,
// with its public fields set as the scene sets them. Tests build the same rig.
public static class PlayerRig {
	public static GameObject player, camera, canvas, pauseMenu;
	public static mainScript main;

	public static GameObject Build() {
		canvas = new GameObject("Canvas");
		Text advice = UI<Text>("advice"), blackText = UI<Text>("blackText"), retroText = UI<Text>("retroText"), fps = UI<Text>("fps");
		GameObject credits = Child("Credits", canvas);
		Text creditsText = UI<Text>("creditsText", credits);
		creditsText.color = new Color(1, 1, 1, 0);
		Image crosshair = UI<Image>("Crosshair");
		UI<Image>("blackScreen").enabled = false;
		advice.enabled = blackText.enabled = retroText.enabled = creditsText.enabled = false;

		pauseMenu = Child("pauseMenu", canvas);
		pauseMenu.AddComponent<screenSettings>();
		UI<Text>("resolutionTab", pauseMenu);
		UI<Toggle>("fullScreenToggle", pauseMenu);
		UI<Slider>("volumeSlider", pauseMenu);
		UI<Slider>("speedSlider", pauseMenu);
		UI<AudioSource>("ExitToMenu", pauseMenu).transform.localScale = new Vector3(0.5f, 0.5f, 1);
		pauseMenu.SetActive(false);

		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<AudioSource>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Animator>();
		player.AddComponent<FirstPersonController>();
		player.AddComponent<saveSystem>();
		player.AddComponent<customCursor>().enabled = false;
		main = player.AddComponent<mainScript>();

		camera = Child("FirstPersonCharacter", player);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0.8f, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<camShake>();
		camera.AddComponent<ColorCorrectionCurves>();
		camera.AddComponent<BlurOptimized>().enabled = false;
		camera.AddComponent<VignetteAndChromaticAberration>().enabled = false;

		main.adviceText = advice;
		main.blackText = blackText;
		main.retroText = retroText;
		main.creditsText = creditsText;
		main.creditsObject = credits;
		main.fps = fps;
		main.crosshair = crosshair;
		main.pauseMenu = pauseMenu;
		main.playerObject = player.transform;
		main.playtest = true;
		return player;
	}

	public static GameObject Child(string name, GameObject parent) {
		var g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	static T UI<T>(string name, GameObject parent = null) where T : Component {
		return Child(name, parent ?? canvas).AddComponent<T>();
	}

	// A thing of the level with a box collider (a trigger zone when trigger is true).
	public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false, GameObject parent = null) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.position = position;
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	// Stands the player at a point and turns the view to a thing, as the player would with the mouse.
	public static void StandAndLook(Vector3 standAt, GameObject at) {
		player.transform.position = standAt;
		Vector3 d = at.GetComponent<Collider>().bounds.center - camera.transform.position;
		float yaw = Mathf.Rad2Deg * (float)System.Math.Atan2(d.x, d.z);
		float pitch = -Mathf.Rad2Deg * (float)System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z));
		player.transform.rotation = Quaternion.Euler(0, yaw, 0);
		camera.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
	}

	// What the player sees on the screen now: the advice hint and the black, retro and credits texts.
	public static string Seen() {
		string s = "";
		if (main.adviceText.enabled) s += "advice: " + main.adviceText.text + "\n";
		if (main.blackText.enabled) s += "black text: " + main.blackText.text + "\n";
		if (main.retroText.enabled) s += "retro text: " + main.retroText.text + "\n";
		if (main.creditsText.enabled && main.creditsText.color.a > 0) s += "credits: " + main.creditsText.text + "\n";
		return s;
	}
}
