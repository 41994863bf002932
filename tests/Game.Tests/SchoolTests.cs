/*
 * Exercises the school scripts by building each room from named GameObjects, then moving the
 * player, aiming with PlayerRig.StandAndLook and tapping keys. Obj puts objects that are only
 * looked up by name 30 units below the origin. Thing and Zone build boxes the player can enter or
 * look at. Add hands each added script the main advice text through reflection. Facts check hint
 * and black text, door and cabin positions, scene loads recorded in SceneManager.loaded, saved
 * PlayerPrefs and the camera's shake offset.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// School: each room as the scene has it; the player walks in, looks, presses.
public class SchoolTests : GameTest {
	static readonly Type Snd = typeof(AudioSource), Rend = typeof(Renderer), Anim = typeof(Animation);
	static GameObject player => PlayerRig.player;
	/// <summary>
	/// Machine sets these fields; InsertCoin and the vending facts reuse them.
	/// </summary>
	GameObject coins, inner, bottle;
	GameObject[] buttons = new GameObject[3];

	public SchoolTests() {
		Wait(4); // the opening text is over
		PlayerRig.Box("wall", V(0, 0, 12), V(100, 40, 1)); // the view meets the school
	}

	// Adds scripts; the scene links their adviceText to the canvas's advice.
	static GameObject Add(GameObject g, Type[] parts) {
		foreach (var t in parts) {
			Component c = g.AddComponent(t);
			// GetField only finds a public instance field, so scripts without adviceText are left
			// untouched.
			t.GetField("adviceText")?.SetValue(c, PlayerRig.main.adviceText);
		}
		return g;
	}

	// A thing found by name, out of sight.
	static GameObject Obj(string name, params Type[] parts) => Add(new GameObject(name) { transform = { position = V(0, -30, 0) } }, parts);

	/// <summary>
	/// A null part creates the objects with no components.
	/// </summary>
	static void Objs(Type part, params string[] names) { foreach (var n in names) Obj(n, part == null ? Type.EmptyTypes : new[] { part }); }

	static GameObject Thing(string name, Vector3 at, float size, bool trigger, params Type[] parts) => Add(PlayerRig.Box(name, at, Vector3.one * size, trigger), parts);

	// A trigger zone at x with the thing to look at inside (child 0).
	static T Zone<T>(string name, float x, string thing) where T : Component {
		// A 3-unit trigger at (x, 0, 0) holds a 0.4-unit target at (x, 0.6, 1.2) as its first
		// child, which Use(Component) looks at.
		GameObject zone = Thing(name, V(x, 0, 0), 3, true, typeof(T));
		PlayerRig.Box(thing, V(x, 0.6f, 1.2f), Vector3.one * 0.4f, false, zone);
		return zone.GetComponent<T>();
	}

	static void Wait(float seconds) { PlayerLoop.Run(seconds, 0.1f); } // coarse frames: a slow stand-in

	static void Go(float x) => player.transform.position = V(x, 0, 0);

	static void Use(GameObject thing) {
		PlayerRig.StandAndLook(player.transform.position, thing);
		// Two frames at 60 fps let the hint follow the new view before the tap.
		PlayerLoop.Run(2 / 60f);
		Tap("Interact");
	}

	static void Use(Component zone) => Use(zone.transform.GetChild(0).gameObject);

	static string Seen() => PlayerRig.Seen();
	static float X(string name) => F(name).transform.localPosition.x;
	static GameObject F(string name) => GameObject.Find(name);
	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	[Fact]
	public void NoMilkFoundThenTheDoorOpens() {
		PlayerLoop.errors.Clear(); // saveSystem's, on a fresh save
		Objs(Snd, "eraserMove", "counterDoorOpen", "bagActiveSound");
		GameObject door = Obj("doorThatOpens", Snd, typeof(doorOpen));
		AudioSource bag = F("bagActiveSound").GetComponent<AudioSource>();
		bag.clip = new AudioClip(); // a second long
		float x = -8;
		// x starts at -8 and grows by 4 before each use, so desk, counter and shelf sit at -4, 0
		// and 4.
		foreach (var p in Array.ConvertAll("desk counter shelf".Split(), n => Zone<searchMilk>(n + "EventCollider", x += 4, n))) {
			Go(p.transform.position.x);
			Use(p);
		}
		Assert.True(bag.isPlaying);
		Run(1);
		Assert.Equal("black text: I guess there is no milk.\n", Seen());
		Assert.False(bag.isPlaying || bag.transform.eulerAngles.y >= 190); // its sound once, as the bag still turns
		Wait(3.5f);
		// Sliding to x -0.78 or less counts as open.
		Assert.True(door.transform.localPosition.x <= -0.78f);
		Assert.Empty(PlayerLoop.errors);
	}

	// The locked second-floor door, the keys, the corridor they change.
	secondFloorDoor KeysRoom() {
		var locked = Zone<secondFloorDoor>("doorSecondFloorActiveCollision", 0, "doorHandle");
		locked.oldDesk2 = Obj("oldDesk2");
		locked.newDesk2 = Obj("newDesk2");
		// The new desk stays hidden until the key sequence swaps the desks.
		locked.newDesk2.SetActive(false);
		Objs(null, "doorWithKeys", "secondDoorKey", "blackSpace", "deleteCoridors", "teleportedCoridor", "doorEmptyOpen");
		Objs(typeof(BoxCollider), "crosshairEventKey", "counterEventKey");
		Objs(Rend, "blackboard", "emptyDoorPlate");
		Obj("deskEndingCollider", typeof(deskCommonEnding));
		Obj("doorSecondFloorActive", Snd, typeof(doorOpen));
		Obj("doorWithKeysCollision", Snd);
		Zone<takingKeys>("keysCollider", 6, "keysFirstFloor");
		return locked;
	}

	[Fact]
	public void SecondFloorDoorWithoutKeysThenWithThem() {
		secondFloorDoor locked = KeysRoom();
		var first = Zone<secondFloorFirstDoor>("doorSecondFloorFirstActiveCollision", 12, "firstDoorHandle");
		first.gotKeys = true;
		GameObject firstDoor = Obj("doorSecondFloorFirstActive", Snd, typeof(doorOpen), typeof(doorClose));
		Zone<closeSecondFloorDoor>("closeSecondFloorDoorCollider", 18, "corridorFloor");
		Objs(null, "classroom", "corridor_0");
		Use(locked);
		Assert.Equal("black text: I forgot my universal keys.\n", Seen());
		Assert.Equal(0.5f, X("doorWithKeys")); // the corridor changed
		Go(6);
		Use(F("keysFirstFloor"));
		// Taking the keys is expected to load scene 3 once.
		Assert.Equal(new object[] { 3 }, SceneManager.loaded);
		Go(0);
		Use(locked);
		Wait(1);
		// The keys are saved under start_keys as "yes".
		Assert.Equal("yes", PlayerPrefs.GetString("start_keys"));
		Assert.True(X("doorSecondFloorActive") <= -0.78f);
		Go(12);
		Use(first);
		Wait(1);
		Assert.True(firstDoor.transform.localPosition.x <= -0.78f);
		Go(18);
		Wait(1);
		// Walking into the closing zone returns the door to x 0 or more and removes the classroom.
		Assert.True(firstDoor.transform.localPosition.x >= 0);
		Assert.Null(F("classroom"));
	}

	[Fact]
	public void SavedStartKeysRestoreTheCorridorAtStart() {
		PlayerPrefs.SetString("start_keys", "yes");
		secondFloorDoor locked = KeysRoom();
		// One frame is enough for the saved keys to load scene 3 and rebuild the corridor.
		PlayerLoop.Frame();
		Assert.Equal(new object[] { 3 }, SceneManager.loaded);
		Assert.Null(F("blackSpace"));
		Assert.Equal(29.202f, X("teleportedCoridor"), 0.001f);
		Use(locked);
		Assert.Equal("", Seen()); // no "I forgot my universal keys."
	}

	[Fact]
	public void BellThenStayInClassLeadsToTheOffice() {
		Thing("schoolBell", Vector3.zero, 3, true, Snd, typeof(schoolBellCollider));
		var desk = Thing("deskEndingCollider", V(0, 0.3f, 1.1f), 0.4f, false, typeof(deskCommonEnding)).GetComponent<deskCommonEnding>();
		desk.classRoom = Obj("classRoom");
		// An empty 19-frame array is enough to drive the blackboard animation.
		desk.blackBoardFrames = new Texture[19];
		Obj("blackboard", Rend).GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
		// The clock gets a hand child whose rotation shows the clock is running.
		Transform hand = PlayerRig.Child("hand", Obj("clock1", typeof(clockRotation))).transform;
		Objs(typeof(Animator), "classLight", "mainLight");
		GameObject office = Obj("office");
		office.SetActive(false);
		Obj("officeManager", typeof(officeManager)).GetComponent<officeManager>().office = office;
		PlayerRig.StandAndLook(Vector3.zero, desk.gameObject);
		Run(0.1f);
		Assert.Equal("advice: E: STAY IN CLASS\n", Seen());
		PauseAndBack();
		Wait(3);
		Assert.Contains("black text: Break is over.", Seen());
		Wait(3);
		Tap("Interact");
		Assert.Equal("black text: Lesson is about to begin.\n", Seen());
		Assert.Equal(new object[] { 2 }, SceneManager.loaded);
		Wait(6);
		Assert.NotEqual(Quaternion.identity, hand.localRotation);
		// The office is expected to appear about 43 seconds later.
		Wait(43);
		Assert.True(office.activeSelf);
	}

	// The cup with coins; the vending machine's zone, slot, buttons, bottle, the tray it falls on.
	void Machine() {
		coins = Zone<takingCoins>("cupCollider", -5, "Coins").gameObject;
		Objs(Snd, "cupWithCoins", "switchSound", "VendingMachineSlider");
		Thing("VendingMachineCollision", Vector3.zero, 4, true, typeof(VendingMachine));
		Thing("SenseOfLifeCollision", Vector3.zero, 4, true, typeof(senseOfLife));
		inner = Thing("coinsInnerCollision", V(-0.4f, 1, 1.5f), 0.15f, false, Snd);
		for (int i = 0; i < 3; i++)
			buttons[i] = Thing("Vending_Machine_button" + (i + 1), V(0.2f * i, 1.2f, 1.5f), 0.15f, false, Rend, typeof(buttonPush));
		bottle = Obj("bottleFall", typeof(CapsuleCollider), typeof(Rigidbody));
		bottle.transform.position = V(0, 5, 1.9f);
		bottle.transform.localScale = Vector3.one * 0.2f;
		Thing("tray", V(0, 0.4f, 1.9f), 0.2f, false);
		// Collider and gravity start off, so the bottle hangs at y 5 until a paid press releases
		// it.
		bottle.GetComponent<CapsuleCollider>().enabled = bottle.GetComponent<Rigidbody>().useGravity = false;
	}

	void InsertCoin() {
		Go(-5);
		Use(coins.transform);
		Go(0);
		Use(inner);
		Wait(1.6f);
	}

	/// <summary>
	/// Button lighting is read from the material's emission colour.
	/// </summary>
	static Color Lit(GameObject button) => button.GetComponent<Renderer>().material.GetColor("_EmissionColor");

	[Fact]
	public void CoinButtonOneBottleIsNotMilk() {
		Machine();
		Thing("takeVendingCollision", Vector3.zero, 4, true, Snd, typeof(takeMachineLoot));
		InsertCoin();
		// Grey emission on the first button shows the coin was accepted.
		Assert.Equal(Color.grey, Lit(buttons[0]));
		Use(buttons[0]);
		Assert.True(buttons[0].transform.position.y < 1.2f); // pushed in
		Wait(6);
		Assert.Equal(0.6f, bottle.transform.position.y, 2); // landed on the tray
		Use(bottle);
		Run(0.5f);
		Assert.Equal("black text: Unfortunately, it's not milk.\n", Seen());
	}

	[Fact]
	public void VendingButtonsDoNothingBeforeACoin() {
		Machine();
		Use(inner);
		Assert.Equal("", Seen());
		Use(buttons[0]);
		Wait(1.5f);
		Assert.Equal("", Seen());
		Assert.False(bottle.GetComponent<CapsuleCollider>().enabled);
	}

	[Fact]
	public void SenseOfLifeIsBrokenOnlyWhilePlayerStays() {
		Machine();
		InsertCoin();
		Use(buttons[2]);
		Wait(7.1f);
		Assert.Contains("black text: Maybe it's broken?", Seen());
		Wait(2.5f);
		Use(buttons[2]);
		// Walking away to x 10 before the delay ends is expected to leave no text.
		Go(10);
		Wait(7.1f);
		Assert.Equal("", Seen());
	}

	// The code panel by the elevator and the three clocks whose hands give the code.
	TextMesh Panel() {
		// The three clock hands give the code, one digit per clock.
		for (int i = 1; i <= 3; i++) Obj("clock" + i + "_long", typeof(clockPuzzle));
		GameObject panel = Obj("numPanel", Snd, typeof(numPanel));
		panel.transform.position = V(0, 0.6f, 0.9f);
		float x = -0.55f;
		// x starts at -0.55 and grows by 0.1 before each key, so the twelve keys sit from -0.45 to
		// 0.65.
		foreach (var k in "1 2 3 4 5 6 7 8 9 0 red green".Split())
			PlayerRig.Box("button_" + k, V(x += 0.1f, 0.6f, 0.9f), Vector3.one * 0.08f, false, panel).AddComponent<Renderer>();
		F("button_green").AddComponent<AudioSource>();
		Objs(Snd, "CubePanelWithAudio", "elevHallFrame");
		Obj("ElevatorPuzzle", Anim);
		Obj("jumpCillider");
		Wait(1.1f);
		// The assignment's value, the new screen TextMesh, is returned.
		return panel.GetComponent<numPanel>().screenText = Obj("panelScreen", typeof(TextMesh)).GetComponent<TextMesh>();
	}

	static void Push(params string[] keys) { foreach (var k in keys) Use(F("button_" + k)); }

	[Fact]
	public void ClockCodeOpensTheElevator() {
		Panel();
		PauseAndBack();
		string code = "";
		// Dividing the hand's z angle by 30 degrees per hour mark and rounding gives one digit per
		// clock.
		for (int i = 1; i <= 3; i++) code += Math.Round(F("clock" + i + "_long").transform.localEulerAngles.z / 30);
		foreach (char c in code) Push(c.ToString());
		Push("green");
		Run(0.4f);
		Assert.Equal("OpenDoors", F("ElevatorPuzzle").GetComponent<Animation>().last);
		// Being parented to jumpCillider shows the player is in the cabin.
		Assert.Same(F("jumpCillider").transform, player.transform.parent);
	}

	[Fact]
	public void NumPanelRedClearsWrongCodeErrs() {
		TextMesh screen = Panel();
		Push("1", "2");
		Assert.Equal("12", screen.text);
		Push("red");
		Assert.Equal("", screen.text);
		Push("0", "green");
		Run(0.4f);
		Assert.Equal("", screen.text);
		Assert.True(F("button_green").GetComponent<AudioSource>().isPlaying);
		// A wrong code clears the screen, plays the green button's sound and starts no door
		// animation.
		Assert.Null(F("ElevatorPuzzle").GetComponent<Animation>().last);
	}

	// The cabin that falls into the cave, and what the fall changes.
	GameObject Cabin() {
		Thing("jumpCillider", Vector3.zero, 3, true, Snd, Snd, typeof(puzzleJump)).GetComponent<puzzleJump>().blockerObject = Obj("cabinBlocker");
		GameObject doors = PlayerRig.Child("doors", Obj("ElevatorPuzzle"));
		PlayerRig.Child("doorL", doors); PlayerRig.Child("doorR", doors);
		for (int i = 1; i <= 3; i++) PlayerRig.Child("lamp", Obj("lampCenterCave" + i));
		Objs(null, "teleportedCoridor", "cafeteria", "ElevatorTop", "classroom", "corridor_0", "caveBunker");
		PlayerRig.Child("light", PlayerRig.Child("lamp", Obj("caveRoofSmallPlate")));
		Objs(Snd, "caveFloor", "caveRoof");
		var shake = PlayerRig.camera.GetComponent<camShake>();
		// Shake limits of -0.01 and 0.01 make any shake move the camera from rest.
		shake.min = -(shake.max = 0.01f);
		return Obj("elevatorPuzzleCabin", Snd);
	}

	/// <summary>
	/// The camera's resting local position is (0, 0.8, 0); any other value counts as shaking.
	/// </summary>
	static bool Shaking() => PlayerRig.camera.transform.localPosition != V(0, 0.8f, 0);

	[Fact]
	public void FourJumpsDropTheCabinToTheCave() {
		GameObject cabin = Cabin();
		Run(0.1f);
		for (int i = 0; i < 4; i++) {
			Tap("Jump");
			// Each jump gets 0.7 s to land before the next.
			Run(0.7f);
		}
		Assert.Equal(new object[] { 5 }, SceneManager.loaded);
		Wait(5);
		Assert.Equal(-45.6f, cabin.transform.localPosition.y, 0.001f);
		Assert.Null(F("classroom") ?? F("ElevatorTop"));
		Assert.False(Shaking());
	}

	[Fact]
	public void JumpOutsideTheCabinDoesNotCount() {
		AudioSource cabin = Cabin().GetComponent<AudioSource>();
		Run(0.1f);
		Tap("Jump");
		// Moving to x 5 puts the landing outside the cabin's 3-unit trigger.
		Go(5); // lands outside
		Run(0.7f);
		Tap("Jump");
		Run(0.2f);
		Assert.False(Shaking() || cabin.isPlaying);
	}

	// An elevator cabin (door blocker inside), its sounds, the zone inside that starts the ride.
	static GameObject Elevator(string name, Type ride, float x) {
		// The cabin sits on the trigger zone, 4 units forward at the given x.
		GameObject cabin = Obj(name, Snd, Anim), zone = Thing(name + "Inside", V(x, 0, 4), 2, true, ride);
		cabin.transform.position = zone.transform.position;
		GameObject blocker = PlayerRig.Child("doorBlocker", cabin);
		blocker.SetActive(false);
		// Reflection fills the ride script's public blocker field with the hidden doorBlocker.
		ride.GetField("blocker").SetValue(zone.GetComponent(ride), blocker);
		// Substring(8) drops the leading Elevator, so ElevatorTop needs elevHallFrameTop.
		Objs(Snd, "Music" + name, "Sound" + name, "elevHallFrame" + name.Substring(8));
		return cabin;
	}

	static void Ride(GameObject cabin, float seconds, float topY) {
		player.transform.position = cabin.transform.position;
		// The ride is expected to start shaking within 4.3 s of stepping in.
		Wait(4.3f);
		Assert.True(Shaking());
		Wait(seconds);
		Assert.Equal("OpenDoors", cabin.GetComponent<Animation>().last);
		// At arrival the blocker is hidden again and the camera is back at rest.
		Assert.False(cabin.transform.GetChild(0).gameObject.activeSelf || Shaking());
		Assert.Equal(topY, player.transform.position.y, 0.01f);
	}

	[Fact]
	public void ElevatorsRideUp() {
		Objs(null, "filmRoom", "cafeteria", "ElevatorPuzzle", "teleportedCoridor", "caveBunker");
		GameObject top = Elevator("ElevatorTop", typeof(ElevatorTopTeleport), 0), bunker = Elevator("ElevatorBunker", typeof(ElevatorBunkerTeleport), 6);
		Use(Thing("elevatorCallButton", V(0, 0.9f, 0.7f), 0.1f, false, Snd, typeof(elevatorButton)));
		PauseAndBack();
		Wait(3.1f);
		Assert.Equal("OpenDoors", top.GetComponent<Animation>().last);
		Ride(top, 10, 62.55f);
		Ride(bunker, 15, 47.065f);
		Assert.Null(F("caveBunker"));
		// Each of the two rides loads scene 4.
		Assert.Equal(new object[] { 4, 4 }, SceneManager.loaded);
	}

	[Fact]
	public void SecretFloorSlidesAndSeals() {
		GameObject floor = new GameObject("secretFloorMove"), storage = Obj("storage");
		floor.AddComponent<AudioSource>();
		Obj("invisibleWall", typeof(BoxCollider));
		var button = Thing("secretButton", V(0, 0.9f, 1), 0.1f, false, Snd, Rend, typeof(secretButtonPush)).GetComponent<secretButtonPush>();
		button.ableObject = Obj("secretRoom");
		button.parentObject = floor;
		var close = Thing("secretRoomDoorway", V(-8, 0, 0), 2, true, typeof(closeSecretRoom)).GetComponent<closeSecretRoom>();
		close.disableObject = storage;
		close.newBackground = new AudioClip();
		PauseAndBack();
		Use(button.gameObject);
		Wait(4.5f);
		Assert.Equal(-4.3f, player.transform.position.x, 0.1f); // carried by the floor
		Go(-8);
		Run(0.1f);
		// Entering the doorway swaps the background music to the new clip.
		Assert.Same(close.newBackground, PlayerRig.main.bgMusic.clip);
		Wait(5);
		Assert.False(storage.activeSelf);
	}
}
