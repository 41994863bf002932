/*
 * Builds an office room in the test constructor, with a fridge and its door, milk, sounds, an
 * escape zone, an exit door, the office door, a credits rotator and a clock. The player starts
 * facing a far wall. Tests move and aim the player with Look, press Interact with Tap, and compare
 * the prompt and dialogue text that PlayerRig.Seen() returns. OpenFridge is the step that arms
 * both endings: the milk can be taken, and the door can be closed from inside the zone. EndsWith
 * checks the shared tail of an ending, from the saved key through the credits to the level reload.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// The office: the time-lapse that brings it, the fridge with the milk, the door out of the dream.
public class OfficeTests : GameTest {
	/// <summary>
	/// Set in the constructor; xUnit builds a new class instance for each test, so each test gets
	/// fresh objects.
	/// </summary>
	readonly GameObject room, fridge, milk, zone, exitDoor, officeDoor, creditRotation;
	/// <summary>
	/// inZone (z -1) lies inside the escape collider built at (0,1,-1.95) with extent (4,3,3.1),
	/// which spans z -3.5 to -0.4 if the second vector is its size; outside (z 1) is beyond it.
	/// </summary>
	static readonly Vector3 atFridge = new Vector3(3, 0, -2.1f), inZone = new Vector3(0, 0, -1), outside = new Vector3(0, 0, 1);

	public OfficeTests() {
		// The rig's advice text, handed to the escape zone so it can show its prompt.
		Text advice = PlayerRig.main.adviceText;
		room = new GameObject("officeRoom");
		PlayerRig.Box("officeWall", new Vector3(0, 1, 6), new Vector3(40, 4, 0.2f));
		PlayerRig.Box("fridge", new Vector3(3, 0.5f, -3.4f), new Vector3(1.2f, 1.2f, 0.4f), false, room);
		fridge = PlayerRig.Box("fridgeDoor", new Vector3(2.7f, 0.5f, -3), new Vector3(0.3f, 1, 0.1f), false, room);
		fridge.AddComponent<Animator>();
		fridge.AddComponent<attributes>();
		fridge.AddComponent<officeFridgeDoor>().timeLapsMusic = new AudioClip();
		milk = PlayerRig.Box("officeMilk", new Vector3(3.3f, 0.5f, -3), new Vector3(0.2f, 0.3f, 0.2f), false, room);
		milk.AddComponent<officeMilk>();
		milk.AddComponent<attributes>();
		Thing("officeMilkSound", room, typeof(AudioSource));
		Thing("officeDrinkSound", room, typeof(AudioSource));
		// The escape zone and the exit door are built as triggers; closing the door must turn its
		// collider solid.
		zone = PlayerRig.Box("escapeCollider", new Vector3(0, 1, -1.95f), new Vector3(4, 3, 3.1f), true, room);
		zone.AddComponent<escapeMilkOffice>().adviceText = advice;
		exitDoor = PlayerRig.Box("escapeDoorCollider", new Vector3(0, 0.5f, 0), new Vector3(1, 2, 0.2f), true, room);
		exitDoor.AddComponent<attributes>();
		var door = exitDoor.AddComponent<escapeMilkDoor>();
		door.officeCollider = zone;
		door.timeLapsMusic = new AudioClip();
		officeDoor = Thing("OfficeDoor", room, typeof(Animator));
		creditRotation = Thing("rotationObjectOffice", room, typeof(officeCreditRotation));
		PlayerRig.Child("hand", Thing("clockRot", room, typeof(clockRotation)));
		// Facing the wall from z 4 keeps every interactable object out of view at the start.
		PlayerRig.StandAndLook(new Vector3(0, 0, 4), GameObject.Find("officeWall"));
	}

	/// <summary>
	/// Creates a root object when parent is null, otherwise a child, then adds each listed
	/// component type.
	/// </summary>
	static GameObject Thing(string name, GameObject parent, params Type[] parts) {
		var g = parent == null ? new GameObject(name) : PlayerRig.Child(name, parent);
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// The 0.1 s run lets the look-at checks see the new pose before the test asserts on the
	/// prompt.
	/// </summary>
	static void Look(Vector3 from, GameObject g) {
		PlayerRig.StandAndLook(from, g);
		Run(0.1f);
	}

	static void RunUntil(Func<bool> done, float seconds) {
		// Steps 1/30 s frames until done() is true or the time runs out, then asserts done(); a 33
		// s limit allows at most 990 frames.
		for (float t = 0; t < seconds && !done(); t += 1 / 30f) PlayerLoop.Frame(1 / 30f);
		Assert.True(done());
	}

	void OpenFridge() {
		Run(4);
		PauseAndBack();
		Look(atFridge, fridge);
		// Aimed at the fridge, the player sees "E: OPEN", and the prompt clears once the door
		// opens.
		Assert.Equal("advice: E: OPEN\n", PlayerRig.Seen());
		Tap("Interact");
		Assert.Equal("fridgeDoor", fridge.GetComponent<Animator>().state);
		Assert.Equal("", PlayerRig.Seen());
	}

	// The ending's last stretch: credits text, "The end.", then the level reloads.
	void EndsWith(string key, string lastWords) {
		// The ending key is "yes" by now; both ending tests check that it is still unset earlier
		// in the ending.
		Assert.Equal("yes", PlayerPrefs.GetString(key));
		Assert.True(GameObject.Find("blackScreen").GetComponent<Image>().enabled);
		Assert.True(GameObject.Find("clockRot").GetComponent<clockRotation>().ableTimeLaps);
		float y = creditRotation.transform.eulerAngles.y;
		Run(1);
		// creditRotation must turn about 10 degrees in one second; 9.5 to 10.5 allows for frame
		// steps.
		Assert.InRange(creditRotation.transform.eulerAngles.y - y, 9.5f, 10.5f);
		RunUntil(() => PlayerRig.main.creditsText.text == lastWords, 33);
		RunUntil(() => PlayerRig.Seen() == "black text: The end.\n", 50);
		// No load happens while "The end." is on screen; the player is gone within 3.5 s, and then
		// scene 0 is loaded.
		Assert.Empty(UnityEngine.SceneManagement.SceneManager.loaded);
		RunUntil(() => PlayerRig.player == null, 3.5f);
		Assert.Equal(new object[] { 0 }, UnityEngine.SceneManagement.SceneManager.loaded);
	}

	[Fact]
	public void DeskTimeLapseBringsTheOfficeLunchBreakThenControlAndTheDoor() {
		// The class side of the ending: the school bell and the desk that offers "STAY IN CLASS".
		var bell = PlayerRig.Box("schoolBell", new Vector3(-10, 0, 4), Vector3.one * 2, true);
		bell.AddComponent<AudioSource>();
		bell.AddComponent<schoolBellCollider>();
		var desk = PlayerRig.Box("deskEndingCollider", new Vector3(-10, 0.5f, 1.5f), new Vector3(1, 0.6f, 0.6f)).AddComponent<deskCommonEnding>();
		desk.adviceText = PlayerRig.main.adviceText;
		desk.gameObject.AddComponent<attributes>();
		desk.classRoom = Thing("classRoom", null);
		desk.disableObject1 = Thing("schoolHall", null);
		desk.defaultTexture = new Texture();
		// Nineteen blackboard frames for the desk ending to use.
		desk.blackBoardFrames = Enumerable.Range(0, 19).Select(i => new Texture()).ToArray();
		Thing("blackboard", null, typeof(MeshRenderer)).GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
		PlayerRig.Child("hand", Thing("clock1", null, typeof(clockRotation)));
		var classLight = Thing("classLight", null, typeof(Animator));
		Thing("mainLight", null, typeof(Animator));

		// The office starts inactive; the time lapse must switch it on, which the test waits up to
		// 50 s for.
		room.SetActive(false);
		var office = room.AddComponent<office>();
		office.lights = Thing("officeLights", room);
		office.lights.SetActive(false);
		Thing("officeDesk", room, typeof(Animator));
		var monitor = Thing("computerMonitor", room, typeof(MeshRenderer), typeof(computerTimeLaps)).GetComponent<computerTimeLaps>();
		// Four named frames, 0.5 s apart, for the monitor's time lapse.
		monitor.frames = Enumerable.Range(0, 4).Select(i => new Texture { name = "frame" + i }).ToArray();
		monitor.interval = 0.5f;
		Thing("officeManager", null, typeof(officeManager)).GetComponent<officeManager>().office = room;

		PlayerRig.player.transform.position = new Vector3(-10, 0, 4);
		Run(7);
		Look(new Vector3(-10, 0, 2.4f), desk.gameObject);
		Assert.Equal("advice: E: STAY IN CLASS\n", PlayerRig.Seen());
		Tap("Interact");
		RunUntil(() => room.activeSelf, 50);
		Run(0.1f);
		Assert.False(desk.classRoom.activeSelf);
		Assert.Equal("timelapsDesk", GameObject.Find("officeDesk").GetComponent<Animator>().state);
		var screen = monitor.GetComponent<Renderer>().material;
		var frame = screen.mainTexture;
		// Waits for the monitor to move off its current texture, then checks that the new one is
		// one of its frames.
		RunUntil(() => screen.mainTexture != frame, 5);
		Assert.Contains(screen.mainTexture, monitor.frames);

		var shown = new System.Collections.Generic.HashSet<Texture>();
		// Collects each texture shown until the lunch-break line; a count of 4 means every frame,
		// the last included, was displayed and nothing else.
		RunUntil(() => { shown.Add(screen.mainTexture); return PlayerRig.Seen() == "black text: It's lunch break.\n"; }, 45);
		Assert.Equal(monitor.frames.Length, shown.Count); // the last frame too
		Assert.True(office.lights.activeSelf);
		// Checked to one decimal place: the class light has turned to 164 degrees.
		Assert.Equal(164, classLight.transform.eulerAngles.y, 1);
		Assert.False(GameObject.Find("clock1").GetComponent<clockRotation>().ableTimeLaps);
		frame = screen.mainTexture;
		var controller = PlayerRig.player.GetComponent<FirstPersonController>();
		// The player cannot walk while the lunch-break line shows; six seconds later the monitor
		// has stopped, control is back, and walk speed is 4.
		Assert.Equal(0, controller.m_WalkSpeed);
		Run(6);
		Assert.Equal(frame, screen.mainTexture);
		Assert.True(controller.enabled && !controller.noRotateView && controller.m_WalkSpeed == 4);
		Assert.True(PlayerRig.player.GetComponent<CharacterController>().enabled);
		Assert.False(PlayerRig.player.GetComponent<Animator>().enabled);
		// The office door has played nothing yet, and it opens one second later.
		Assert.Null(officeDoor.GetComponent<Animator>().state);
		Run(1);
		Assert.Equal("officeDoor", officeDoor.GetComponent<Animator>().state);
	}

	[Fact]
	public void MilkFromTheOpenFridgeEndsWithItsAbsolutelyLate() {
		OpenFridge();
		// One second after the fridge opens, the first thought appears; the milk is offered 2.5 s
		// after that.
		Run(1);
		Assert.Equal("black text: Maybe it's not too late?\n", PlayerRig.Seen());
		Run(2.5f);
		Look(atFridge, milk);
		Assert.Equal("advice: E: TAKE\n", PlayerRig.Seen());
		Tap("Interact");
		// Taking the milk destroys it, which Unity's == reports as null.
		Assert.True(milk == null);
		Assert.True(GameObject.Find("officeMilkSound").GetComponent<AudioSource>().isPlaying);
		Run(1.1f);
		Assert.True(GameObject.Find("officeDrinkSound").GetComponent<AudioSource>().isPlaying);
		Run(3);
		Assert.Equal("black text: No.\n", PlayerRig.Seen());
		Assert.Equal(0, PlayerRig.player.GetComponent<FirstPersonController>().m_WalkSpeed);
		Run(4);
		Assert.Equal("black text: It's absolutely late.\n", PlayerRig.Seen());
		// GetString with a null default returns null here, showing that office_root_milk is not
		// saved until the credits.
		Assert.Null(PlayerPrefs.GetString("office_root_milk", null));
		RunUntil(() => PlayerRig.main.creditsText.text == "Don't miss your chance.", 10);
		Assert.Equal("blackRoom", PlayerRig.player.GetComponent<Animator>().state);
		EndsWith("office_root_milk", "Dreams have a shelf life.");
	}

	[Fact]
	public void ClosingTheOfficeDoorEndsWithLeaveThisDream() {
		OpenFridge();
		Run(4);
		Look(inZone, exitDoor);
		Assert.Equal("advice: E: CLOSE\n", PlayerRig.Seen());
		Tap("Interact");
		// Closing turns the exit door's collider solid, plays the door-close clip and removes the
		// escape zone.
		Assert.False(exitDoor.GetComponent<Collider>().isTrigger);
		Assert.Equal("officeDoorClose", officeDoor.GetComponent<Animator>().state);
		Assert.True(zone == null);
		Run(3.1f);
		Assert.Equal("black text: I should leave this dream\nin the past.\n", PlayerRig.Seen());
		Run(4);
		Assert.Equal("black text: And move on.\n", PlayerRig.Seen());
		Assert.Null(PlayerPrefs.GetString("office_root_door", null));
		RunUntil(() => PlayerRig.main.creditsText.text == "Every person has things to regret.", 10);
		EndsWith("office_root_door", "Let the unfulfilled dream become\na motivation, not a burden.");
	}

	[Fact]
	public void MilkIsOnlyTakenOnceTheFridgeIsOpen() {
		// Before the fridge is open, the milk shows no prompt, and Interact neither takes it nor
		// plays its sound.
		Run(4);
		Look(atFridge, milk);
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Run(2);
		Assert.True(milk != null);
		Assert.False(GameObject.Find("officeMilkSound").GetComponent<AudioSource>().isPlaying);

		OpenFridge();
		Run(1);
		Look(atFridge, milk);
		// One second after opening, the thought line replaces the prompt and Interact is ignored;
		// "E: TAKE" appears 3.5 s after opening.
		Assert.Equal("black text: Maybe it's not too late?\n", PlayerRig.Seen());
		Tap("Interact");
		Assert.True(milk != null);
		Run(2.5f);
		Assert.Equal("advice: E: TAKE\n", PlayerRig.Seen());
	}

	[Fact]
	public void DoorEndingIsOfferedOnlyInsideTheZoneAfterTheFridgeArmedIt() {
		// Before the fridge, the exit door offers nothing and stays a trigger.
		Run(4);
		Look(inZone, exitDoor);
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Assert.True(exitDoor.GetComponent<Collider>().isTrigger);

		OpenFridge();
		Run(4);
		// Once armed, "E: CLOSE" shows only while standing inside the zone, and Interact from
		// outside changes nothing.
		Look(outside, exitDoor);
		Assert.Equal("", PlayerRig.Seen());
		Look(inZone, exitDoor);
		Assert.Equal("advice: E: CLOSE\n", PlayerRig.Seen());
		Look(outside, exitDoor);
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Assert.True(exitDoor.GetComponent<Collider>().isTrigger && zone != null);
		Assert.Null(officeDoor.GetComponent<Animator>().state);
	}
}
