/*
 * Builds each ending's scene from named boxes and bare objects carrying the components the level
 * scripts fetch. It drives the scene with PlayerLoop frames and Input presses, then checks shown
 * lines through PlayerRig.Seen, saved PlayerPrefs keys, Steam achievements and scene loads. The
 * helpers act on the PlayerRig that the GameTest constructor rebuilds for every test. Run steps at
 * the default frame, Wait uses 0.1 s frames for long stretches, and Push holds forward while
 * pinning x and z.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Type = System.Type;

// Cave, god room, other endings.
public class EndingsTests : GameTest {
	static readonly Type Au = typeof(AudioSource), An = typeof(Animator), At = typeof(attributes), Mr = typeof(MeshRenderer);

	// A box of the level with the components the scripts fetch from it.
	static GameObject Thing(string name, Vector3 at, float size, bool trigger, params Type[] parts) {
		// The cube gets the same size on all three axes, and trigger is passed on to
		// PlayerRig.Box.
		return Add(PlayerRig.Box(name, at, Vector3.one * size, trigger), parts);
	}
	static GameObject Go(string name, params Type[] parts) { return Add(new GameObject(name), parts); }
	/// <summary>
	/// Components are added in the order given, so a type listed twice, as with two AudioSources,
	/// yields two of them.
	/// </summary>
	static GameObject Add(GameObject g, params Type[] parts) {
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}

	static Transform Player { get { return PlayerRig.player.transform; } }
	/// <summary>
	/// Seen ends a shown line with a newline, so a non-empty expectation gets one appended, while
	/// an empty string checks that nothing is shown.
	/// </summary>
	static void See(string seen) { Assert.Equal(seen == "" ? "" : seen + "\n", PlayerRig.Seen()); }
	static void Look(Vector3 from, GameObject at) { PlayerRig.StandAndLook(from, at); Run(0.2f); }
	// Waits out the opening text.
	static void Opening() { Run(3.6f); }
	// Long waits, in coarser frames.
	static void Wait(float seconds) { PlayerLoop.Run(seconds, 0.1f); }
	static bool Loaded() { return SceneManager.loaded.Contains(0); }
	// Holds forward; the level's colliders keep the player in place.
	static void Push(float seconds) {
		Vector3 at = Player.position;
		Input.Press("Vertical");
		for (float t = 0; t < seconds; t += 1 / 60f) {
			PlayerLoop.Frame();
			// Only y survives the frame, so a ladder can lift the player while forward input moves
			// nothing sideways.
			Player.position = new Vector3(at.x, Player.position.y, at.z);
		}
		Input.Release("Vertical");
		PlayerLoop.Frame();
	}

	[Fact]
	public void LiftButtonRisesToMentalFreedomSavesAndReloads() {
		Thing("enableExitElevatorCollider", Vector3.zero, 2, true, Au, typeof(elevatorColliderButton));
		GameObject lift = Go("LiftExit", Au, Au, typeof(elevatorExit));
		lift.transform.position = new Vector3(0, -5, 0);
		for (int i = 0; i < 4; i++) PlayerRig.Child("lamp" + i, lift).AddComponent<MeshRenderer>();
		Go("LiftArm"); Go("whiteRoofWithSound", Au);
		GameObject button = Thing("exitButton", new Vector3(0, 0.5f, 1), 0.2f, false, Mr, Au);
		button.AddComponent<exitLiftButton>().blockCollider = Go("blockCollider");
		Look(Vector3.zero, button);
		See("advice: E: PUSH");
		PauseAndBack();
		Tap("Interact");
		// After 14.5 s of ride the first line is up, the player is more than 3 above the floor,
		// and the camera's local position is no longer (0, 0.8, 0).
		Run(14.5f);
		See("black text: I guess this is the way out.");
		Assert.True(Player.position.y > 3);
		Assert.NotEqual(new Vector3(0, 0.8f, 0), PlayerRig.camera.transform.localPosition);
		Run(9);
		See("black text: Mental freedom.");
		Assert.Equal("yes", PlayerPrefs.GetString("cave_root_exit"));
		// There is no reload 65 s after the line and there is one 12 s later, so it comes between
		// those marks.
		Wait(65);
		Assert.False(Loaded());
		Wait(12);
		Assert.True(Loaded());
	}

	[Fact]
	public void ClosedCaveDoorBehindThePlayerGivesTheStuckEnding() {
		Thing("caveDoor", new Vector3(0, 0, 3), 2, true, An, typeof(openCaveDoor));
		Thing("caveEnd", new Vector3(0, 0, 8), 3, true, typeof(stuckEnding));
		// After the opening the player enters the door trigger at z 3, and a second later the end
		// zone at z 8.
		Opening();
		Player.position = new Vector3(0, 0, 3);
		Run(1);
		Player.position = new Vector3(0, 0, 8);
		// Just over 10 s in the end zone brings the first line and the saved key; 10 s more brings
		// the second line.
		Run(10.1f);
		See("black text: Why did I do it?");
		Assert.Equal("yes", PlayerPrefs.GetString("other_stuck"));
		Run(10);
		See("black text: I guess that's how I'll die.");
		Wait(61);
		Assert.True(Loaded());
	}

	// The god room: a button on each of two stands before a wall, the god's words on a TextMesh.
	static chatGod GodRoom() {
		// The room is a 2.5-wide trigger at the origin; the god's words go to a TextMesh whose
		// object has its own AudioSource.
		var god = Thing("enterRoomCollider", Vector3.zero, 2.5f, true).AddComponent<chatGod>();
		god.godText = Go("godText", Au).AddComponent<TextMesh>();
		god.adviceText = PlayerRig.main.adviceText;
		god.cam1 = Go("cam1"); god.cam2 = Go("cam2");
		Go("blackDoorClose"); Go("doorEmptyOpen", Au);
		Go("milkTruth", typeof(rotateMilk));
		Thing("godWall", new Vector3(0, 0, 4), 4, false);
		// Red sits at x -0.5 and blue at 0.5, both 1.5 ahead at y 0.35, each parented under its
		// own stand object.
		for (int i = 0; i < 2; i++)
			Thing(i == 0 ? "red_button" : "blue_button", new Vector3(i - 0.5f, 0.35f, 1.5f), 0.3f, false, Au, Mr).transform.SetParent(Go("stand" + (i + 1)).transform);
		Opening();
		return god;
	}

	static void Answer(string button) {
		Look(Vector3.zero, GameObject.Find(button + "_button"));
		Run(0.3f);
		Tap("Interact");
		Run(1);
	}

	[Fact]
	public void GodRoomEscapeAnswerOpensTheWayOutToWeird() {
		chatGod god = GodRoom();
		Look(Vector3.zero, GameObject.Find("blue_button"));
		See("advice: E: Where am I?");
		// Blue, red, then three blues end on the god's escape reply.
		foreach (var b in new[] { "blue", "red", "blue", "blue", "blue" }) Answer(b);
		Assert.Equal("Then go and find out.", god.godText.text);
		// The exit trigger is made only after the answers, and the player is placed at its centre.
		Player.position = Thing("blackRoomExit", new Vector3(10, 0, 0), 2, true, typeof(blackRoomOut)).transform.position;
		Run(0.5f);
		See("black text: Weird.");
	}

	[Fact]
	public void GodRoomTruthAnswerLoadsTheTruthTurnsTheMilkAndReloads() {
		chatGod god = GodRoom();
		for (int i = 0; i < 5; i++) Answer("red");
		Run(5);
		// The count is running 5 s after the fifth red and reads 100% 6.4 s later, together with
		// the ending's line.
		Assert.StartsWith("Loading truth: ", god.godText.text);
		Run(6.4f);
		Assert.Equal("100%", god.godText.text);
		See("black text: Obsession.");
		Run(1);
		Assert.NotEqual(0f, GameObject.Find("milkTruth").transform.eulerAngles.y);
		Wait(19);
		Assert.True(Loaded());
	}

	[Fact]
	public void MilkRoomThreeKnocksThreeKnockOutsThenMilkAndLampGiveKatharsis() {
		// The door carries attributes and its own AudioSource; doorOut gets separate objects for
		// the mesh, the two opening animators and a punch with two AudioSources.
		GameObject door = Add(PlayerRig.Box("milkDoor", new Vector3(0, 0.8f, 2), new Vector3(1, 2, 0.2f), false, Go("doorFrame", Au)), Au, At);
		var knocking = door.AddComponent<doorOut>();
		knocking.doorObj = Go("doorMesh");
		knocking.doorOpen1 = Go("doorOpen1", An);
		knocking.doorOpen2 = Go("doorOpen2", An);
		knocking.punchSound = Go("punch", Au, Au);
		Go("bodyFalls", Au); Go("whiteMilkRoom", Au);
		GameObject walls = Go("walls");
		for (int i = 1; i < 3; i++) Thing("briks" + i, new Vector3(30 + i, 0, 0), 0.5f, false);
		// The two portals point at each other and share the walls and the door, so stepping into
		// portalIn puts the player at (20, 0, 0), as checked below.
		var portalIn = Thing("portalIn", new Vector3(0, 0, 2.6f), 1, true).AddComponent<milkDoorCam>();
		var portalOut = Thing("portalOut", new Vector3(20, 0.5f, 0), 1, true).AddComponent<milkDoorCam>();
		portalIn.portalEnd = portalOut.gameObject;
		portalOut.portalEnd = portalIn.gameObject;
		portalIn.walls = portalOut.walls = walls;
		portalIn.doorWithTeleport = portalOut.doorWithTeleport = door;
		GameObject lamp = Thing("lamp", new Vector3(23, 0.8f, 1.2f), 0.3f, false, At, typeof(lampOff));
		GameObject milk = Thing("milk", new Vector3(24, 0.8f, 0), 0.3f, false, At, Mr, Au);
		var take = milk.AddComponent<takeMilk>();
		take.ableOpen = true;
		take.closeDoor = Go("closeDoor", An);
		take.wanderZone = Go("wanderZone");
		take.lampObj = lamp;
		Player.rotation = Quaternion.Euler(0, 180, 0); // nothing looked at yet
		PlayerLoop.Frame();
		PlayerLoop.errors.Clear(); // saveSystem's, on a fresh save
		Opening();
		Assert.Empty(PlayerLoop.errors);
		Look(new Vector3(0, 0, 0.5f), door);

		// Two knocks bring the advice back; the third brings the two lines instead.
		for (int i = 0; i < 2; i++) {
			See("advice: E: KNOCK");
			Tap("Interact");
			Run(2.2f);
		}
		Tap("Interact");
		Run(2.2f);
		See("black text: If no one opens the\ndoor for me");
		Run(4);
		See("black text: I'll do it by myself.");
		Run(3);
		// The first two knock-outs leave doorOpen1's animator without a state; the third leaves it
		// at teleportOpen after 9 s.
		for (int i = 0; i < 2; i++) {
			See("advice: F: KNOCK OUT");
			Tap("InteractF");
			Run(6);
			Assert.Null(knocking.doorOpen1.GetComponent<Animator>().state);
		}
		Tap("InteractF");
		Run(9);
		Assert.Equal("teleportOpen", knocking.doorOpen1.GetComponent<Animator>().state);
		Player.position = portalIn.transform.position;
		Run(0.2f);
		Assert.Equal(new Vector3(20, 0, 0), Player.position);

		Look(new Vector3(23, 0, 0), milk);
		See("advice: F: TAKE");
		Tap("InteractF");
		Run(1);
		See("black text: Finally.");
		Wait(50);
		// After a 50 s wait the lamp offers TURN OFF; turning it off shows Katharsis, and
		// med_root_milk reads yes.
		Look(new Vector3(23, 0, 0), lamp);
		See("advice: F: TURN OFF");
		Tap("InteractF");
		Run(0.5f);
		See("black text: Katharsis.");
		Assert.Equal("yes", PlayerPrefs.GetString("med_root_milk"));
		Wait(46);
		Assert.True(Loaded());
	}

	// The switch room: two switches, the lever and the door under the floor.
	static GameObject SwitchRoom() {
		var switches = new GameObject[2];
		// With a reach of 2, switch0 is about 1.7 from the origin (sqrt(0.64 + 2.25)), switch1
		// about 1.97, and the holder about 1.7.
		for (int i = 0; i < 2; i++)
			(switches[i] = Thing("switch" + i, new Vector3(i, 0.8f, 1.5f), 0.2f, false, An, Au, At)).AddComponent<buttonInteract>().useDistance = 2;
		Go("fakesButtons").AddComponent<switcherList>().switchers = switches;
		GameObject holder = Thing("holder", new Vector3(1.5f, 0.8f, 0), 0.3f, false, An, Au, At);
		holder.AddComponent<holderPull>().useDistance = 2;
		GameObject door = Thing("Door2", new Vector3(0, 0, -1), 3, true, Au);
		door.AddComponent<doorUnderFloor>().holder = holder;
		Opening();
		Look(Vector3.zero, switches[0]);
		return door;
	}

	static void Flip(int times) { for (int i = 0; i < times; i++) { Tap("Interact"); Run(1.05f); } }

	[Fact]
	public void SwitchRoomUseFlipsHoldAndPushOpensTheDoorLadderClimbsWhenSkipped() {
		PlayerPrefs.SetString("med_root_girl", "yes");
		PlayerPrefs.SetString("med_root_milk", "yes");
		Thing("FloppyDrive", new Vector3(-10, 0, 0), 0.3f, false, typeof(diskReader));
		Go("smallDoor", An, typeof(underSmallDoor));
		Go("door1ToWar"); Go("door2ToWar");
		GameObject ladderMesh = PlayerRig.Box("ladderMesh", new Vector3(10, 1.5f, 1), new Vector3(1, 3, 0.2f));
		PlayerRig.Box("ladderZone", new Vector3(10, 2, 0), new Vector3(3, 8, 3), true).AddComponent<ladder>().meshObj = ladderMesh;
		GameObject door = SwitchRoom();
		GameObject switch0 = GameObject.Find("switch0");

		See("advice: E: USE");
		Flip(1);
		Assert.Equal("use", switch0.GetComponent<Animator>().state);

		Look(Vector3.zero, GameObject.Find("holder"));
		See("advice: HOLD E: USE");
		Input.Press("Interact");
		Run(0.2f);
		Push(4.5f);
		// The door's y angle must pass 12 degrees after the push, then stay put for the next
		// second without pushing.
		float opened = door.transform.localEulerAngles.y;
		Assert.True(opened > 12);
		Run(1);
		Assert.Equal(opened, door.transform.localEulerAngles.y);
		Input.Release("Interact");

		// The door has moved: twenty flips bring no lines.
		Look(Vector3.zero, switch0);
		Flip(20);
		Run(1);
		See("advice: E: USE");

		// At the ladder, half a second of forward lifts the player above 0.9, with Push keeping x
		// and z fixed.
		Look(new Vector3(10, 0, 0), ladderMesh);
		Push(0.5f);
		Assert.True(Player.position.y > 0.9f);
	}

	[Fact]
	public void TwentyAndFortyFlipsBringTheirLinesWhileTheDoorNeverMoved() {
		SwitchRoom();
		PlayerLoop.errors.Clear(); // saveSystem's, on a fresh save
		Flip(19);
		See("advice: E: USE");
		Flip(1);
		See("black text: I think it's a metaphor.");
		// The advice returns after 21 s; twenty more flips, forty in all, bring the second line,
		// and 14 s later the advice is back.
		Wait(21);
		See("advice: E: USE");
		Flip(20);
		See("black text: If it were a game,\nI would restart it.");
		Wait(14);
		See("advice: E: USE");
		Assert.Empty(PlayerLoop.errors);
	}

	static GameObject Trophy(string num, float x) {
		// useDistance 2 reaches a trophy about 1.3 from the origin: sqrt(0.64 + 1) for trophy5.
		GameObject trophy = Thing("trophy" + num, new Vector3(x, 0.8f, 1), 0.3f, false, Au, At);
		PlayerRig.Child("cup", trophy);
		var t = trophy.AddComponent<trophy3d>();
		t.achiveNum = num; t.useDistance = 2;
		return trophy;
	}

	static bool Achieved(string name) { SteamUserStats.GetAchievement(name, out bool got); return got; }

	[Fact]
	public void TakingATrophyStoresItsAchievementAndTheLastOfSixteenGivesWaste() {
		// Achievements 1 to 16 except 5 are set first, so taking trophy 5 completes the set and
		// brings ACHIEVEMENT_WASTE too.
		for (int i = 1; i < 17; i++) if (i != 5) SteamUserStats.SetAchievement("ACHIEVEMENT_" + i);
		GameObject taken = Trophy("3", -1), trophy = Trophy("5", 0);
		PlayerPrefs.SetFloat("camSpeed", 2); // not a fresh save
		Player.rotation = Quaternion.Euler(0, 180, 0); // nothing looked at yet
		PlayerLoop.Frame();
		Assert.Empty(PlayerLoop.errors);
		Look(Vector3.zero, trophy);
		Assert.True(taken == null);
		See("advice: E: TAKE");
		Tap("Interact");
		Assert.True(Achieved("ACHIEVEMENT_5") && Achieved("ACHIEVEMENT_WASTE"));
		Assert.Equal(2, SteamUserStats.stored);
		Run(0.6f);
		Assert.True(trophy == null);
	}

	[Fact]
	public void ReadingANoteShowsItsTextOnce() {
		GameObject note = Thing("note", new Vector3(0, 0.8f, 1), 0.3f, false, At);
		note.AddComponent<read>().text = "Buy milk.";
		Opening();
		Look(Vector3.zero, note);
		See("advice: E: READ");
		Tap("Interact");
		See("black text: Buy milk.");
		Run(3);
		// The line is gone after 3 s, and a second Interact brings nothing, so the note reads only
		// once.
		See("");
		Tap("Interact");
		See("");
	}

	// A note turned over in the scene, read on the critical text.
	static Text TurnedNote(string name) {
		Text critical = PlayerRig.Child("criticalText", PlayerRig.canvas).AddComponent<Text>();
		critical.text = "CRITICAL";
		// mainCamera is added to the player with the critical text, which starts as CRITICAL and
		// must read that again once the search ends.
		PlayerRig.player.AddComponent<mainCamera>().criticalText = critical;
		GameObject note = Thing(name, new Vector3(0, 0.8f, 0.5f), 0.3f, false, Mr);
		note.transform.rotation = Quaternion.Euler(0, 180, 0);
		var search = note.AddComponent<noteRotate>();
		search.adviceText = PlayerRig.main.adviceText;
		search.ableTurn = true;
		search.startRotation = 0.5f;
		return critical;
	}

	[Fact]
	public void SearchingATurnedPhotoShowsItOnTheCriticalTextAndSwapsTheDoors() {
		Text critical = TurnedNote("photoNote");
		GameObject note = GameObject.Find("photoNote");
		// doorArea starts open and doorArea 1 closed; searching the photo swaps them at once.
		Animator closing = Go("doorArea", An, typeof(door)).GetComponent<Animator>(), opening = Go("doorArea 1", An, typeof(door)).GetComponent<Animator>();
		closing.GetComponent<door>().isOpened = true;
		Player.position = new Vector3(5, 0, 0);
		Opening();
		Look(Vector3.zero, note);
		See("advice: E: SEARCH");
		Tap("Interact");
		Assert.StartsWith("Hmmm, Who is this guy?", critical.text);
		Assert.True(opening.GetBool("isOpened") && !closing.GetBool("isOpened"));
		Run(10);
		Assert.False(critical.enabled);
		Assert.Equal("CRITICAL", critical.text);
	}

	[Fact]
	public void SearchingTheTurnedWellNoteHidesItAndClosesTheWell() {
		Text critical = TurnedNote("wellNote");
		Animator well = Go("wellArea", An, typeof(door)).GetComponent<Animator>();
		well.GetComponent<door>().isOpened = true;
		Player.position = new Vector3(0, 0, -1.5f);
		Opening();
		Look(Vector3.zero, GameObject.Find("wellNote"));
		See("advice: E: SEARCH");
		Tap("Interact");
		Assert.StartsWith("Did you see how", critical.text);
		PauseAndBack();
		Run(10.2f);
		Assert.True(GameObject.Find("wellNote") == null && !well.GetBool("isOpened"));
	}

	[Fact]
	public void FanRecordAndOfficeCreditTurn() {
		Transform fan = Go("fan", typeof(fan)).transform, record = Go("record", typeof(recordRoll)).transform;
		var office = Go("rotationObjectOffice").AddComponent<officeCreditRotation>();
		office.ableRotation = true; // as the office door ending sets it
		// After 2 s the fan is near 100 degrees on z, the record near 60 and the office near 20 on
		// y: about 50, 30 and 10 degrees a second.
		Run(2);
		Assert.InRange(fan.localEulerAngles.z, 99, 101);
		Assert.InRange(record.localEulerAngles.y, 59, 61);
		Assert.InRange(office.transform.localEulerAngles.y, 19, 21);
	}

	[Fact]
	public void ArcadePlaysLampFlickersPlatesAreNumberedDarknessDims() {
		var arcade = Go("arcade", Au, typeof(arcadeMachine)).GetComponent<AudioSource>();
		GameObject lamp = Go("redLamp", Au, Mr);
		lamp.GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
		GameObject glow = PlayerRig.Child("glow", lamp);
		lamp.AddComponent<redCaveLamp>();
		for (int i = 1; i < 40; i++) Go("doorSign" + i, typeof(TextMesh));
		var signs = Go("signs").AddComponent<doorSignScript>();
		var dark = Go("dark", typeof(Light), typeof(darkness));
		Run(0.1f);
		Assert.False(glow.activeSelf);
		// Each sign reads this value plus its index: on day 5 at 3:12 it is 50000 + 3000 + 120 =
		// 53120, so doorSign39 reads 53159.
		int value = signs.date.Day * 10000 + signs.date.Hour * 1000 + signs.date.Minute * 10;
		Assert.Equal((value + 39).ToString(), GameObject.Find("doorSign39").GetComponent<TextMesh>().text);
		Assert.Equal(new Color(-0.4f, -0.4f, -0.4f, 1), dark.GetComponent<Light>().color);
		Run(0.1f);
		Assert.True(glow.activeSelf);
		int offAgain = 0;
		// Over 150 frames of 0.1 s, 15 s in all, the glow must be off in at least 1 and at most 10
		// frames.
		for (int i = 0; i < 150; i++) { PlayerLoop.Frame(0.1f); if (!glow.activeSelf) offAgain++; }
		Assert.InRange(offAgain, 1, 10);
		Wait(15);
		Assert.True(arcade.isPlaying);
	}
}
