/*
 * Builds the library computer in the constructor: desk parts with a floppy drive, keyboard and two
 * disks, the monitor text, alert lamps and speakers, the war doors, and an inactive disk prefab
 * given to the drive and the bin. Tests look and tap through TakeAndInsert and Agree, wait on the
 * screen with RunUntil, and check disk_name, the monitor text, the inserted disk and door1's
 * angle. Two saved keys together switch the scene into skip mode at the start.
 */
using System;
using UnityEngine;
using Xunit;

// The library computer: floppy drive, monitor, keyboard, the war alert behind it, the bin, the doors.
public class LibraryTests : GameTest {
	readonly diskReader drive;
	readonly keyboardAgree keyboard;
	readonly TextMesh screen;
	readonly GameObject schoolDisk, warDisk, door1, prefab;

	public LibraryTests() {
		foreach (var name in new[] { "P_Monitor", "P_Monitor_Speakers", "P_Monitor_Speakers2", "P_Monitor_Speakers3",
				"FloppyDrive_speaker1", "loudspeaker_lo1", "loudspeaker_lo2", "doorToWar" })
			Thing(name, typeof(AudioSource), typeof(MeshRenderer));
		foreach (var name in new[] { "alertLamp1", "alertLamp2" }) {
			var lamp = Thing(name, typeof(MeshRenderer));
			lamp.GetComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
			PlayerRig.Child("alertLight", lamp).SetActive(false);
		}
		Thing("warTitle1", typeof(TextMesh));
		Thing("warTitle2", typeof(TextMesh));
		door1 = Thing("door1ToWar");
		Thing("door2ToWar");
		Thing("smallDoor", typeof(Animator), typeof(underSmallDoor));
		screen = Thing("P_Monitor_Text", typeof(TextMesh)).GetComponent<TextMesh>();

		// The disk prefab (a project asset, so kept out of the scene under an inactive holder).
		prefab = PlayerRig.Child("OSdisk", Thing("assets"));
		// The inactive parent keeps the prefab out of the running scene, and GameObject.Find skips
		// inactive objects.
		prefab.transform.parent.gameObject.SetActive(false);
		prefab.transform.localScale = new Vector3(0.1f, 0.01f, 0.1f);
		// The prefab is a kinematic trigger; the inserted disk found later turns non-kinematic
		// when the diploma screen shows.
		prefab.AddComponent<MeshCollider>().isTrigger = true;
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<computerDisk>();
		// Labels are read back on disks in the scene: WAR OS on the inserted war disk, DIPLOMA on
		// the diploma and its bin copy.
		PlayerRig.Child("label", prefab).AddComponent<TextMesh>().text = "SCHOOL OS";

		drive = Part("FloppyDrive", 0).AddComponent<diskReader>();
		drive.gameObject.AddComponent<AudioSource>();
		drive.OSdisk = prefab;
		drive.computerText = screen;
		// An empty disk_name means nothing is in hand; taking a disk fills it, and using the bin
		// empties it again.
		drive.disk_name = "";
		keyboard = Part("P_Keyboard", 2).AddComponent<keyboardAgree>();
		keyboard.gameObject.AddComponent<AudioSource>();
		warDisk = Part("war_OS_disk", -4);
		// The war disk starts inactive; skip mode destroys the school disk and activates this one.
		warDisk.AddComponent<computerDisk>().diskName = "war";
		warDisk.SetActive(false);
		schoolDisk = Part("school_OS_disk", -2);
		schoolDisk.AddComponent<computerDisk>().warDisk = warDisk;
		PlayerRig.player.transform.position = new Vector3(0, 0, -5);
	}

	static GameObject Thing(string name, params Type[] parts) {
		var g = new GameObject(name);
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}

	// A small thing of the desk, with a collider and a renderer, at x along the desk.
	static GameObject Part(string name, float x) {
		var g = PlayerRig.Box(name, new Vector3(x, 0.55f, 0.4f), Vector3.one * 0.08f);
		g.AddComponent<MeshRenderer>();
		return g;
	}

	// Steps up to a thing of the desk and looks at it.
	static void Look(GameObject g) {
		// Subtracting the desk offset puts the player on the floor straight in front of the thing;
		// for the drive at (0, 0.55, 0.4) that is the origin.
		PlayerRig.StandAndLook(g.transform.position - new Vector3(0, 0.55f, 0.4f), g);
		Run(0.1f);
	}

	static void RunUntil(Func<bool> done, float seconds) {
		// The loop stops as soon as done holds, so the time given is only a ceiling, counted in
		// 0.05 s frames.
		for (float t = 0; t < seconds && !done(); t += 0.05f) PlayerLoop.Frame(0.05f);
		Assert.True(done());
	}

	void TakeAndInsert(GameObject disk) {
		Run(4);
		Look(disk);
		Assert.Equal("advice: E: TAKE\n", PlayerRig.Seen());
		Tap("Interact");
		// The taken disk object is destroyed, so it compares equal to null.
		Assert.True(disk == null);
		Look(drive.gameObject);
		Assert.Equal("advice: E: INSERT DISK\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
		Assert.Equal("", PlayerRig.Seen());
	}

	void Agree() {
		// Both the prompt and the keyboard's ableAgree must hold before the AGREE advice is looked
		// for.
		RunUntil(() => screen.text == "PRESS ANY KEY\nTO AGREE" && keyboard.ableAgree, 20);
		Look(keyboard.gameObject);
		Assert.Equal("advice: E: AGREE\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
	}

	[Fact]
	public void DiskInsertedRunsLessonsPrintsDiplomaThenWarAlert() {
		TakeAndInsert(schoolDisk);
		Assert.Equal("school", drive.disk_name);
		RunUntil(() => screen.text.StartsWith("SCHOOL OS\n"), 5);
		RunUntil(() => screen.text == "LESSON 01", 8);
		Agree();
		RunUntil(() => screen.text == "LESSON 02", 3);
		Agree();
		RunUntil(() => screen.text == "LESSON 03", 3);
		Agree();
		var inserted = GameObject.Find("school_os_inserted");
		RunUntil(() => screen.text == "IMPORTANT\nDIPLOMA\n", 3);
		// Once the diploma screen shows, the inserted disk is no longer kinematic.
		Assert.False(inserted.GetComponent<Rigidbody>().isKinematic);
		RunUntil(() => screen.text == "CONGRATS!", 9);
		var diploma = GameObject.Find("diplomaDisk");
		Assert.Equal("DIPLOMA", diploma.GetComponentInChildren<TextMesh>().text);
		Assert.False(diploma.GetComponent<computerDisk>().took);
		// The war door is still shut at CONGRATS; 7.4 s later the title reads WAR with the speaker
		// playing, and 1.5 s after that the door stands near 111 degrees.
		Assert.Equal(0, door1.transform.eulerAngles.y, 1);
		Run(7.4f);
		Assert.Equal("WAR", GameObject.Find("warTitle1").GetComponent<TextMesh>().text);
		Assert.True(GameObject.Find("loudspeaker_lo1").GetComponent<AudioSource>().isPlaying);
		Run(1.5f);
		Assert.InRange(door1.transform.eulerAngles.y, 110, 112);
	}

	[Fact]
	public void InsertHintNeedsADiskInHand() {
		Run(4);
		Look(drive.gameObject);
		// With nothing in hand the drive shows no advice, and Interact starts nothing in 5 s.
		Assert.Equal("", drive.disk_name);
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Run(5);
		Assert.False(drive.working);
		Assert.Equal("", screen.text);
	}

	[Fact]
	public void LessonsAdvanceOnlyAfterPressAnyKey() {
		TakeAndInsert(schoolDisk);
		RunUntil(() => screen.text == "LESSON 01", 12);
		Look(keyboard.gameObject);
		// Before the prompt the keyboard shows no advice and a tap leaves lesson_num at 1; Agree
		// then moves it to 2.
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Assert.Equal(1, keyboard.lesson_num);
		Agree();
		Assert.Equal(2, keyboard.lesson_num);
		RunUntil(() => screen.text == "LESSON 02", 3);
		Assert.Equal("", PlayerRig.Seen());
		Tap("Interact");
		Assert.Equal(2, keyboard.lesson_num);
	}

	[Fact]
	public void BinHasNoTrashUntilTheDiplomaIsTaken() {
		var bin = Part("trashBin", 4).AddComponent<trashBin>();
		bin.OSdisk = prefab;
		var diploma = Part("diplomaDisk", 6).AddComponent<computerDisk>();
		diploma.diskName = "diplomaDisk";
		Run(4);
		Look(bin.gameObject);
		Assert.Equal("advice: E: USE\n", PlayerRig.Seen());
		Tap("Interact");
		// With no diploma taken, the bin only answers with this line and gets no child.
		Assert.Equal("black text: I have no trash.\n", PlayerRig.Seen());
		Run(2.6f);
		Assert.Equal(0, bin.transform.childCount);

		Look(diploma.gameObject);
		Tap("Interact");
		// Taking the diploma puts its name in hand; using the bin then drops a labelled copy in
		// it, plays its sound and empties the hand.
		Assert.Equal("diplomaDisk", drive.disk_name);
		Look(bin.gameObject);
		Tap("Interact");
		var inBin = bin.transform.GetChild(0).gameObject;
		Assert.Equal("DIPLOMA", inBin.GetComponentInChildren<TextMesh>().text);
		Assert.True(inBin.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("", drive.disk_name);
		Assert.Equal("", PlayerRig.Seen());
	}

	[Fact]
	public void SkipModeOpensWarDoorsAndSmallDoorAndSwapsInTheWarDisk() {
		PlayerPrefs.SetString("med_root_girl", "yes");
		PlayerPrefs.SetString("med_root_milk", "yes");
		// With both keys set, within 2 s door1 stands open, the small door plays openAnimation,
		// and the war disk has replaced the school disk.
		Run(2);
		Assert.InRange(door1.transform.eulerAngles.y, 110, 112);
		Assert.Equal("openAnimation", GameObject.Find("smallDoor").GetComponent<Animator>().state);
		Assert.True(schoolDisk == null && warDisk.activeSelf);
		TakeAndInsert(warDisk);
		Assert.Equal("WAR OS", GameObject.Find("school_os_inserted").GetComponentInChildren<TextMesh>().text);
		RunUntil(() => screen.text.StartsWith("WAR OS\n"), 5);
	}

	[Fact]
	public void OneSavedKeyAloneIsNoSkipButItsWarDiskLeadsToTheAlert() {
		PlayerPrefs.SetString("med_root_milk", "yes");
		// One key alone leaves door1 shut and the small door without a state, but inserting the
		// war disk still leads to WAR and the open door.
		Run(2);
		Assert.Equal(0, door1.transform.eulerAngles.y, 1);
		Assert.Null(GameObject.Find("smallDoor").GetComponent<Animator>().state);
		TakeAndInsert(warDisk);
		RunUntil(() => GameObject.Find("warTitle1").GetComponent<TextMesh>().text == "WAR", 15);
		Run(1.5f);
		Assert.InRange(door1.transform.eulerAngles.y, 110, 112);
	}

	[Fact]
	public void LibraryDoorOpensShutsBehindAndBrokenLampClosesWarDoors() {
		var doorLib = PlayerRig.Box("Door_Lib", new Vector3(0, 0.8f, 12), new Vector3(1, 2, 0.1f));
		doorLib.AddComponent<AudioSource>();
		doorLib.AddComponent<cinemaExitDoor>();
		var clock = Thing("clock1");
		var closer = PlayerRig.Box("libraryCloser", new Vector3(0, 0, 16), Vector3.one, true).AddComponent<closeLibraryDoor>();
		closer.deleteObject = Thing("schoolHall");
		var lamp = PlayerRig.Box("brokeLamp", new Vector3(0, 0, 20), Vector3.one, true);
		lamp.AddComponent<MeshRenderer>();
		lamp.AddComponent<AudioSource>();
		lamp.AddComponent<brokeLamp>();
		PlayerRig.Child("brokenGlass", lamp).SetActive(false);
		var light = PlayerRig.Child("lampLight", lamp);
		var library = Thing("library");
		door1.transform.eulerAngles = new Vector3(0, 110, 0);
		GameObject.Find("door2ToWar").transform.eulerAngles = new Vector3(0, -110, 0);
		GameObject.Find("loudspeaker_lo1").GetComponent<AudioSource>().Play();
		PlayerPrefs.SetFloat("camSpeed", 2); // not a fresh save

		Run(4);
		PlayerRig.StandAndLook(new Vector3(0, 0, 10), doorLib);
		Run(0.1f);
		Assert.Equal("advice: E: OPEN\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
		Assert.True(doorLib.GetComponent<AudioSource>().isPlaying);
		Run(1);
		// This is the quaternion's z component, not an angle: about 0.51 when open, near 0 once
		// shut.
		Assert.InRange(doorLib.transform.rotation.z, 0.5f, 0.52f);

		// A second after the player enters the closer, the door is shut, clock1 and the school
		// hall are gone, and one scene is unloaded.
		PlayerRig.player.transform.position = closer.transform.position;
		Run(1);
		Assert.InRange(doorLib.transform.rotation.z, -0.02f, 0);
		Assert.True(clock == null && closer.deleteObject == null);
		Run(0.5f);
		Assert.Equal(new[] { 3 }, UnityEngine.SceneManagement.SceneManager.unloaded); // once

		// The broken lamp shows its glass, loses its light, shuts door1, silences the speaker and
		// leaves the library object destroyed.
		PlayerRig.player.transform.position = lamp.transform.position;
		Run(1.5f);
		Assert.True(lamp.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(light.activeSelf);
		Assert.InRange(door1.transform.rotation.y, -0.02f, 0);
		Assert.Equal(0, GameObject.Find("loudspeaker_lo1").GetComponent<AudioSource>().volume);
		Assert.True(library == null);
		Assert.Empty(PlayerLoop.errors);
	}
}
