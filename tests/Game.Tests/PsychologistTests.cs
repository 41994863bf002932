/*
 * Covers the psychologist's wing in separate scenes: the door knock, a full session, the endless
 * corridor, waking in the med room, and the film's skip button. Session builds the room, the tram
 * and lever of the trolley problem, the memory area and the med room's exit. ToTheLever then runs
 * that timeline for 64 s, and Pull makes one lever pull that costs 0.6 s. Corridor builds the
 * piece generator, and Enter steps the player onto a piece's enter or exit collider. The
 * constructor saves camSpeed before each test.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PsychologistTests : GameTest {
	// A returning player: the first run's camSpeed is saved (its slider is in the hidden pause menu).
	public PsychologistTests() { PlayerPrefs.SetFloat("camSpeed", 2); }

	/// <summary>
	/// A unit cube at (x, y, z), optionally a trigger and optionally under a parent.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, GameObject parent = null, bool trigger = false) {
		return PlayerRig.Box(name, new Vector3(x, y, z), Vector3.one, trigger, parent);
	}

	static GameObject With(GameObject g, params Type[] components) {
		foreach (Type c in components) g.AddComponent(c);
		return g;
	}

	/// <summary>
	/// An inactive root object, used as a prefab holder or as an area a script must switch on.
	/// </summary>
	static GameObject Off(string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Stands the player at (x, 0, z), facing the object.
	/// </summary>
	static void Look(GameObject at, float x = 0, float z = 0) { PlayerRig.StandAndLook(new Vector3(x, 0, z), at); }

	/// <summary>
	/// Returns the black-text line only while that text is enabled, and "" otherwise.
	/// </summary>
	static string Said() { return PlayerRig.main.blackText.enabled ? PlayerRig.main.blackText.text : ""; }

	[Fact]
	public void KnockTheDoorOpensPsyDoorAfterTheKnock() {
		Animator psyDoor = new GameObject("PsyDoor").AddComponent<Animator>();
		GameObject door = Box("doorPsy", 0, 0.8f, 1);
		AudioSource knock = PlayerRig.Child("knock", door).AddComponent<AudioSource>();
		door.AddComponent<psyDoorScript>();
		Look(door);
		Run(0.2f);
		Assert.Equal("advice: E: KNOCK THE DOOR\n", PlayerRig.Seen());
		PauseAndBack();

		Tap("Interact");
		Assert.True(knock.isPlaying);
		Assert.Equal("", PlayerRig.Seen());
		// The door animation starts between 1.8 s and 2 s after the knock.
		Run(1.8f);
		Assert.Null(psyDoor.state);
		Run(0.2f);
		Assert.Equal("officeDoor", psyDoor.state);
		Assert.Empty(PlayerLoop.errors);
	}

	/// <summary>
	/// Set by Session() and MedRoomExit(); used only by the tests that call those.
	/// </summary>
	psyMan psy;
	GameObject head, lever, tram, exitDoor, bus;

	// The psychologist's room (a corridor piece), the trolley problem, the memory and the med room's doors.
	void Session() {
		// Inactive holder for the leaf prefab that the memory clones.
		var assets = Off("assets");
		var pieces = new GameObject("allPieces");
		// psyPiece is child 0 and corridorPiece is child 1 of allPieces; the session hides child 1
		// and shows it again at the end.
		var room = PlayerRig.Child("psyPiece", pieces);
		PlayerRig.Child("corridorPiece", pieces);
		psy = With(Box("psy_chair", 0, 0.5f, 4, room), typeof(Animator), typeof(psyMan)).GetComponent<psyMan>();
		head = With(Box("headRotate", 0, 1.28f, 6, room), typeof(headRotation));
		GameObject square = With(PlayerRig.Box("squareCollider", Vector3.zero, new Vector3(2, 0.2f, 2), true, room), typeof(AudioSource), typeof(squareCollider));
		square.GetComponent<squareCollider>().red = new Material();
		PlayerRig.Child("squareSound", square).AddComponent<AudioSource>();
		new GameObject("otherPsyElement");
		new GameObject("teleport_medRoom");
		new GameObject("clock1");
		psy.psySounds = new[] { new AudioClip() };
		psy.whiteRoom = Off("whiteRoom");
		psy.trainFab = Off("trainFab");
		// The tram carries two AudioSources, and its Animator starts disabled.
		tram = With(Box("Tram_Blue", 20, 0.5f, -10, psy.trainFab), typeof(trainMoving), typeof(Animator), typeof(AudioSource), typeof(AudioSource));
		tram.GetComponent<Animator>().enabled = false;
		PlayerRig.Child("Tram_wheel_A", psy.trainFab);
		PlayerRig.Child("Tram_wheel_B", psy.trainFab);
		Box("deadline", 20, 0.5f, 15, psy.trainFab, true).AddComponent<deadlineCollider>();
		lever = With(Box("Lever", 1, 0.5f, -0.5f, psy.trainFab), typeof(Animator), typeof(attributes), typeof(leverTrain));
		// The lever and the psychologist share the same two reel materials.
		lever.GetComponent<leverTrain>().reelMat1 = psy.reelMat1 = new Material();
		lever.GetComponent<leverTrain>().reelMat2 = psy.reelMat2 = new Material();
		psy.memoryArea = Off("memoryArea");
		PlayerRig.Child("LeavesText", psy.memoryArea).AddComponent<TextMesh>();
		psy.leavesTellingPF = With(PlayerRig.Child("leaf", assets), typeof(MeshRenderer));
		psy.leavesTextures = new Texture[] { new Texture2D(), new Texture2D() };
		psy.loveBackground = new AudioClip();
		new GameObject("knockSound").AddComponent<AudioSource>();
		GameObject doorPsy = Box("doorPsy", -10, 0.8f, 0);
		PlayerRig.Child("knock", doorPsy).AddComponent<AudioSource>();
		doorPsy.AddComponent<psyDoorScript>();
		With(new GameObject("PsyDoor"), typeof(Animator), typeof(AudioSource));
		// Starts at x 3; the end of the session test expects x 0.
		new GameObject("door2MedRoom").transform.localPosition = new Vector3(3, 0, 1);
		new GameObject("arrowBus2");
		MedRoomExit(10, 0);
	}

	/// <summary>
	/// Sets the bus and exitDoor fields and returns a root "lateBlockers" object; the session test
	/// checks that it ends up parented to the bus, and the med-room test checks that it is hidden.
	/// </summary>
	GameObject MedRoomExit(float x, float z) {
		bus = With(new GameObject("bus"), typeof(Animator), typeof(busMainScript));
		exitDoor = With(Box("doorToExitMed", x, 0.8f, z), typeof(AudioSource), typeof(Animator), typeof(attributes), typeof(medRoomExit));
		exitDoor.GetComponent<medRoomExit>().objectsLate = Off("objectsLate");
		return new GameObject("lateBlockers");
	}

	/// <summary>
	/// Used for the long session timelines, which run for minutes.
	/// </summary>
	static void Go(float seconds) { PlayerLoop.Run(seconds, 0.1f); }

	/// <summary>
	/// Sixty-four seconds of looking at the head brings the session to the trolley problem with the
	/// lever ready.
	/// </summary>
	void ToTheLever() {
		Session();
		Run(0.1f);
		Look(head);
		Go(64);
	}

	/// <summary>
	/// Each pull adds 0.6 s, with the player looking back at the head.
	/// </summary>
	void Pull() {
		Look(lever);
		PlayerLoop.Frame();
		Assert.Equal("advice: E: PULL\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
		Look(head);
		Go(0.6f);
	}

	[Fact]
	public void SessionTrolleyAndMemoryOpenTheWayOutTooLateForTheBusThenTheRoad() {
		ToTheLever();
		// Builds the road from the road tests, so the session can be followed out onto it.
		wanderZone road = RoadTests.Road();
		Assert.Equal("chair_rotate", psy.GetComponent<Animator>().state);
		Assert.True(head.GetComponent<headRotation>().ableLook);
		Assert.True(psy.whiteRoom.activeSelf);
		Assert.False(GameObject.Find("allPieces").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal("psyRoom", PlayerRig.player.transform.parent.name);
		Pull();
		Go(28.5f);
		Assert.Equal("tram_way_1", tram.GetComponent<Animator>().state);
		Go(8);
		Assert.Equal("So you saved those people.", Said());
		Assert.False(psy.trainFab.activeSelf);
		Go(33);
		Assert.Equal("There was a girl in my class.", GameObject.Find("LeavesText").GetComponent<TextMesh>().text);
		// Child 0 of the memory area is LeavesText, so children 1 and 2 are the two leaf clones.
		Assert.Equal(new[] { "leaf(Clone)", "leaf(Clone)" }, new[] { psy.memoryArea.transform.GetChild(1).name, psy.memoryArea.transform.GetChild(2).name });
		Go(15);
		Assert.Equal("Her family moved to another town.", Said());
		Assert.Equal("yes", PlayerPrefs.GetString("med_root_girl"));
		Go(68.5f);
		Assert.Equal("officeDoor", GameObject.Find("PsyDoor").GetComponent<Animator>().state);
		Assert.True(GameObject.Find("allPieces").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("door2MedRoom").transform.localPosition.x);

		// Standing at x 9 puts the player just in front of the exit at x 10.
		Look(exitDoor, 9);
		PlayerLoop.Frame();
		Assert.Equal("advice: E: EXIT\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
		Assert.Equal("closeDoors", bus.GetComponent<Animator>().state);
		Assert.Equal("bus", GameObject.Find("lateBlockers").transform.parent.name);
		Assert.Null(GameObject.Find("arrowBus2"));
		Assert.True(exitDoor.GetComponent<medRoomExit>().objectsLate.activeSelf);
		RoadTests.TheRoadBegins();
		Assert.True(bus.transform.position.z > 190);
		RoadTests.Walk(1, 0); // walking now counts toward the first drop
		Assert.InRange(road.distance, 1, 20);
		Assert.Empty(PlayerLoop.errors);
	}

	[Theory]
	[InlineData(0, "So you decided to stay away.")]
	[InlineData(2, "wow")]
	public void VerdictOnTheTramLeftOnItsFirstWay(int pulls, string verdict) {
		ToTheLever();
		for (int i = 0; i < pulls; i++) Pull();
		// The time after the pulls is cut by 0.6 s per pull, so each case checks the same moment:
		// 64 + 37.2 = 101.2 s with no pulls, and 64 + 1.2 + 36 = 101.2 s with two.
		Go(37.2f - 0.6f * pulls);
		Assert.Equal("tram_way_2", tram.GetComponent<Animator>().state);
		Assert.Equal(verdict, Said());
		Assert.Empty(PlayerLoop.errors);
	}

	pieces_count count;
	GameObject pieces, teleport;

	/// <summary>
	/// Children of the inactive assets holder: child 0 is the enter trigger at the origin and child
	/// 1 is the exit trigger at x 3, the indices Enter() uses.
	/// </summary>
	static GameObject Piece(string type, GameObject assets) {
		GameObject piece = PlayerRig.Child(type + "Piece", assets);
		piece.AddComponent<create_element>().type = type;
		Box("enterCollider", 0, 0.5f, 0, piece, true).AddComponent<enterCollider>();
		Box("exitCollider", 3, 0.5f, 0, piece, true).AddComponent<exitCollider>();
		return piece;
	}

	/// <summary>
	/// The generator picks among l, r and t pieces, each with one prop; its start element is a
	/// separate l piece.
	/// </summary>
	void Corridor() {
		GameObject assets = Off("assets");
		GameObject note = new GameObject("note2ch");
		var list = note.AddComponent<spawn_element_list>();
		list.piece = new[] { Piece("l", assets), Piece("r", assets), Piece("t", assets) };
		list.l_props = list.r_props = list.t_props = new[] { PlayerRig.Child("prop", assets) };
		count = note.AddComponent<pieces_count>();
		count.startElement = Piece("l", assets);
		pieces = new GameObject("allPieces");
		new GameObject("medRoom");
		teleport = new GameObject("teleport_medRoom");
	}

	/// <summary>
	/// Puts the player on the piece's enter (0) or exit (1) trigger and runs 0.1 s so the trigger
	/// fires.
	/// </summary>
	static void Enter(Transform piece, int collider) {
		PlayerRig.player.transform.position = piece.GetChild(collider).position;
		Run(0.1f);
	}

	static create_element Plan(Transform piece) { return piece.GetComponent<create_element>(); }

	[Fact]
	public void CorridorGrowsAheadDropsPiecesBehindAndClearsArrowsOnThePath() {
		Corridor();
		// Inactive holder for the arrow and ruin prefabs that areaArrow clones.
		GameObject prefabs = Off("prefabs"), arrow = Box("arrowFab", 0, 0, 0, prefabs);
		PlayerRig.Child("label", arrow).AddComponent<TextMesh>();
		var area = new GameObject("area").AddComponent<areaArrow>();
		area.transform.position = new Vector3(50, 0, 0);
		area.arrow = arrow;
		area.ruins = new[] { Box("ruinFab", 0, 0, 0, prefabs) };
		// Two arrows and one ruin; after one frame, child 1's label reads "WISH 2" and child 2 is
		// a ruin.
		area.arrowsNum = 2;
		area.ruinsNum = 1;
		// The path trigger sits on the arrow area, so 0.1 s later it has deleted every arrow and
		// ruin.
		PlayerRig.Box("path", area.transform.position, new Vector3(2, 1, 2), true).AddComponent<deleteOnPath>();
		GameObject left = Off("leftCorridor"), right = new GameObject("rightCorridor");
		var med = PlayerRig.Box("medSpawn", Vector3.zero, new Vector3(2, 2, 2), true).AddComponent<medScript>();
		med.isLeft = true;
		med.leftCor = left;
		med.rightCor = right;

		PlayerLoop.Frame();
		Assert.Equal("WISH 2", area.transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
		Assert.Equal("ruin", area.transform.GetChild(2).name);
		Run(0.1f);
		Assert.Equal(0, area.transform.childCount);
		Assert.True(left.activeSelf && !right.activeSelf);
		Transform start = pieces.transform.GetChild(0);
		Assert.Equal("element_start", start.name);
		// The start is placed at (-13.9, 0, -4.67); the teleport later sits at the opposite local
		// offset (13.9, 0, 4.67) from the next piece.
		Assert.Equal(new Vector3(-13.9f, 0, -4.67f), start.position);
		Assert.Equal("prop(Clone)", start.GetChild(2).name);

		Enter(start, 0);
		Transform next = pieces.transform.GetChild(1);
		Assert.Equal("element_startChild", next.name);
		Assert.Equal("prop(Clone)", next.GetChild(2).name);
		// -1 means the piece has no planned follow-up.
		Assert.Equal(-1, Plan(next).plannedOne);
		Enter(next, 1);
		// Stepping on the next piece's exit trigger destroys the start piece and moves the
		// teleport under medRoom.
		Assert.True(start == null);
		Assert.Equal("medRoom", teleport.transform.parent.name);
		Assert.Equal(next.TransformPoint(new Vector3(13.9f, 0, 4.67f)), teleport.transform.position);

		Run(1.8f);
		// A culling mask of -1 renders every layer.
		Assert.Equal(-1, Camera.main.cullingMask);
		Assert.True(PlayerRig.camera.GetComponent<ColorCorrectionCurves>().enabled);
		Assert.False(med.gameObject.activeSelf);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void NewStartTurnsScriptedAfterTriesAndThePiecesFollowTheScript() {
		Corridor();
		Run(0.1f);
		// Nothing in the game's scripts calls getNewStart; each call adds to the tries until a scripted start.
		for (int i = 0; i < 5 && count.root != 0; i++) count.getNewStart();
		Run(0.1f);
		Transform start = pieces.transform.GetChild(0);
		Assert.Equal("t_element_l_start", start.name);
		// A scripted start comes alone, with no other pieces yet.
		Assert.Equal(1, pieces.transform.childCount);

		Enter(start, 0);
		Transform t = pieces.transform.GetChild(1);
		// Each piece entered raises root by one, and the scripted pieces carry plannedOne 1; the
		// piece next to the scripted r is random (-1).
		Assert.Equal(1, count.root);
		Assert.Equal(new object[] { "t", 1, -1 }, new object[] { Plan(t).type, Plan(t).plannedOne, Plan(t).plannedTwo });
		Enter(t, 0);
		Assert.Equal(2, count.root);
		Transform scripted = pieces.transform.GetChild(2), random = pieces.transform.GetChild(3);
		Assert.Equal(new object[] { "r", 1, -1 }, new object[] { Plan(scripted).type, Plan(scripted).plannedOne, Plan(scripted).plannedTwo });
		Assert.Equal(-1, Plan(random).plannedOne);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void WakeUpInTheMedRoomThenLeaveWithoutTheSession() {
		var bed = new GameObject("bed").AddComponent<bedRespawn>();
		bed.secondFloor = new GameObject("secondFloor");
		// The exit door sits at (112.23, 0.8, -21); the bed respawn sets the player near it.
		GameObject blockers = MedRoomExit(112.23f, -21);
		var fpc = PlayerRig.player.GetComponent<FirstPersonController>();
		Animator body = PlayerRig.player.GetComponent<Animator>();
		Look(exitDoor);

		Go(5.5f);
		Assert.Equal(new Vector3(112.23f, 3.78f, -19.64f), PlayerRig.player.transform.position);
		Assert.Equal("bedRespawn", body.state);
		Assert.False(fpc.enabled);
		Assert.Equal(4, fpc.m_WalkSpeed);
		Assert.Equal(new[] { 4, 11 }, UnityEngine.SceneManagement.SceneManager.unloaded);
		// The wake-up destroys the second floor.
		Assert.True(bed.secondFloor == null);
		Go(16);
		// Sixteen seconds later the player's controller is back, the body animator is off and the
		// crosshair shows.
		Assert.True(fpc.enabled && !body.enabled && PlayerRig.main.crosshair.enabled);

		Look(exitDoor, 112.23f, -20);
		PlayerLoop.Frame();
		Assert.Equal("advice: E: EXIT\n", PlayerRig.Seen());
		Tap("Interact");
		Assert.Equal("medRoomOpen", exitDoor.GetComponent<Animator>().state);
		Assert.True(exitDoor.GetComponent<AudioSource>().isPlaying);
		// Opening the exit hides the late blockers, and a second later the bus opens its doors
		// without moving.
		Assert.False(blockers.activeSelf);
		Run(1);
		Assert.Equal("openDoors", bus.GetComponent<Animator>().state);
		Assert.Equal(Vector3.zero, bus.transform.position);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void SkipButtonFadesOutThePropagandaFilm() {
		GameObject screen = With(new GameObject("screenPropaganda"), typeof(AudioSource), typeof(MeshRenderer), typeof(propagandaFilm));
		AudioSource film = screen.GetComponent<AudioSource>();
		film.Play();
		// The button sits 1.2 units in front of the player, within its use distance of 2.
		GameObject button = With(Box("skipButton", 0, 0.8f, 1.2f, new GameObject("skipPanel")), typeof(Animator), typeof(AudioSource), typeof(skipButtonPush));
		button.GetComponent<skipButtonPush>().useDistance = 2;
		Look(button);
		Run(0.2f);
		Assert.Equal("advice: E: SKIP\n", PlayerRig.Seen());

		Tap("Interact");
		Assert.Equal("skipButton", button.GetComponent<Animator>().state);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		// Skip lowers the film's volume at once; 1.1 s later the film has stopped and the screen
		// is black.
		Assert.True(film.isPlaying && film.volume < 1);
		Run(1.1f);
		Assert.False(film.isPlaying);
		Assert.Equal(Color.black, screen.GetComponent<Renderer>().material.color);
		Assert.Empty(PlayerLoop.errors);
	}

	[Theory]
	[InlineData("yes", true)]
	[InlineData("", false)]
	public void SkipButtonIsGoneWithBothSkipKeysSaved(string milk, bool gone) {
		// The girl key is always "yes"; the milk key decides whether the skip panel is destroyed
		// at start-up.
		PlayerPrefs.SetString("med_root_girl", "yes");
		PlayerPrefs.SetString("med_root_milk", milk);
		GameObject panel = new GameObject("skipPanel");
		Box("skipButton", 0, 0.8f, 1.2f, panel).AddComponent<skipButtonPush>();
		PlayerRig.player.transform.rotation = Quaternion.Euler(0, 180, 0); // nothing looked at yet
		Run(0.1f);
		// Unity's == reports the destroyed panel as null only when both keys are "yes".
		Assert.Equal(gone, panel == null);
		Assert.Empty(PlayerLoop.errors);
	}
}
