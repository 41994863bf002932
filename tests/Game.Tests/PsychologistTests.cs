using UnityEngine;
using Xunit;

public class PsychologistTests : GameTest {
	// A returning player: the first run's camSpeed is saved (its slider is in the hidden pause menu).
	public PsychologistTests() { PlayerPrefs.SetFloat("camSpeed", 2); }

	static GameObject Box(string name, float x, float y, float z, GameObject parent = null, bool trigger = false) {
		return PlayerRig.Box(name, new Vector3(x, y, z), Vector3.one, trigger, parent);
	}

	static GameObject Off(string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static void Look(GameObject at, float x = 0, float z = 0) { PlayerRig.StandAndLook(new Vector3(x, 0, z), at); }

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

		Tap("Interact");
		Assert.True(knock.isPlaying);
		Assert.Equal("", PlayerRig.Seen());
		Run(1.8f);
		Assert.Null(psyDoor.state);
		Run(0.2f);
		Assert.Equal("officeDoor", psyDoor.state);
		Assert.Empty(PlayerLoop.errors);
	}

	psyMan psy;
	GameObject head, lever, tram, exitDoor, bus;
	readonly Material reel1 = new Material(), reel2 = new Material();

	// The psychologist's room (a corridor piece), the trolley problem, the memory and the med room's doors.
	void Session() {
		var assets = Off("assets");
		var pieces = new GameObject("allPieces");
		var room = PlayerRig.Child("psyPiece", pieces);
		PlayerRig.Child("corridorPiece", pieces);
		GameObject chair = Box("psy_chair", 0, 0.5f, 4, room);
		chair.AddComponent<Animator>();
		psy = chair.AddComponent<psyMan>();
		head = Box("headRotate", 0, 1.28f, 6, room);
		head.AddComponent<headRotation>();
		GameObject square = PlayerRig.Box("squareCollider", Vector3.zero, new Vector3(2, 0.2f, 2), true, room);
		square.AddComponent<AudioSource>();
		PlayerRig.Child("squareSound", square).AddComponent<AudioSource>();
		square.AddComponent<squareCollider>().red = new Material();
		new GameObject("otherPsyElement");
		new GameObject("teleport_medRoom");
		new GameObject("clock1");
		psy.psySounds = new[] { new AudioClip() };
		psy.whiteRoom = Off("whiteRoom");
		psy.trainFab = Off("trainFab");
		tram = Box("Tram_Blue", 20, 0.5f, -10, psy.trainFab);
		tram.AddComponent<trainMoving>();
		tram.AddComponent<Animator>().enabled = false;
		tram.AddComponent<AudioSource>();
		tram.AddComponent<AudioSource>();
		PlayerRig.Child("Tram_wheel_A", psy.trainFab);
		PlayerRig.Child("Tram_wheel_B", psy.trainFab);
		Box("deadline", 20, 0.5f, 15, psy.trainFab, true).AddComponent<deadlineCollider>();
		lever = Box("Lever", 1, 0.5f, -0.5f, psy.trainFab);
		lever.AddComponent<Animator>();
		lever.AddComponent<attributes>();
		var pull = lever.AddComponent<leverTrain>();
		pull.reelMat1 = psy.reelMat1 = reel1;
		pull.reelMat2 = psy.reelMat2 = reel2;
		psy.memoryArea = Off("memoryArea");
		PlayerRig.Child("LeavesText", psy.memoryArea).AddComponent<TextMesh>();
		psy.leavesTellingPF = PlayerRig.Child("leaf", assets);
		psy.leavesTellingPF.AddComponent<MeshRenderer>();
		psy.leavesTextures = new Texture[] { new Texture2D(), new Texture2D() };
		psy.loveBackground = new AudioClip();
		new GameObject("knockSound").AddComponent<AudioSource>();
		GameObject doorPsy = Box("doorPsy", -10, 0.8f, 0);
		PlayerRig.Child("knock", doorPsy).AddComponent<AudioSource>();
		doorPsy.AddComponent<psyDoorScript>();
		GameObject psyDoor = new GameObject("PsyDoor");
		psyDoor.AddComponent<Animator>();
		psyDoor.AddComponent<AudioSource>();
		new GameObject("door2MedRoom").transform.localPosition = new Vector3(3, 0, 1);
		bus = new GameObject("bus");
		bus.AddComponent<Animator>();
		bus.AddComponent<busMainScript>();
		new GameObject("lateBlockers");
		new GameObject("arrowBus2");
		exitDoor = Box("doorToExitMed", 10, 0.8f, 0);
		exitDoor.AddComponent<AudioSource>();
		exitDoor.AddComponent<Animator>();
		exitDoor.AddComponent<attributes>();
		exitDoor.AddComponent<medRoomExit>().objectsLate = Off("objectsLate");
	}

	static void Go(float seconds) { PlayerLoop.Run(seconds, 0.1f); }

	void ToTheLever() {
		Session();
		Run(0.1f);
		Look(head);
		Go(64);
	}

	void Pull() {
		Look(lever);
		PlayerLoop.Frame();
		Assert.Equal("advice: E: PULL\n", PlayerRig.Seen());
		Tap("Interact");
		Look(head);
		Go(0.6f);
	}

	[Fact]
	public void SessionTrolleyAndMemoryOpenTheWayOutTooLateForTheBus() {
		ToTheLever();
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
		Assert.Equal(new[] { "leaf(Clone)", "leaf(Clone)" }, new[] { psy.memoryArea.transform.GetChild(1).name, psy.memoryArea.transform.GetChild(2).name });
		Go(15);
		Assert.Equal("Her family moved to another town.", Said());
		Assert.Equal("yes", PlayerPrefs.GetString("med_root_girl"));
		Go(68.5f);
		Assert.Equal("officeDoor", GameObject.Find("PsyDoor").GetComponent<Animator>().state);
		Assert.True(GameObject.Find("allPieces").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("door2MedRoom").transform.localPosition.x);

		Look(exitDoor, 9);
		PlayerLoop.Frame();
		Assert.Equal("advice: E: EXIT\n", PlayerRig.Seen());
		Tap("Interact");
		Assert.Equal("closeDoors", bus.GetComponent<Animator>().state);
		Assert.Equal("bus", GameObject.Find("lateBlockers").transform.parent.name);
		Assert.Null(GameObject.Find("arrowBus2"));
		Assert.True(exitDoor.GetComponent<medRoomExit>().objectsLate.activeSelf);
		Run(3);
		Assert.True(bus.transform.position.z > 5);
		Assert.Empty(PlayerLoop.errors);
	}

	[Theory]
	[InlineData(0, "So you decided to stay away.")]
	[InlineData(2, "wow")]
	public void VerdictOnTheTramLeftOnItsFirstWay(int pulls, string verdict) {
		ToTheLever();
		for (int i = 0; i < pulls; i++) Pull();
		Go(37.2f - 0.6f * pulls);
		Assert.Equal("tram_way_2", tram.GetComponent<Animator>().state);
		Assert.Equal(verdict, Said());
		Assert.Empty(PlayerLoop.errors);
	}
}
