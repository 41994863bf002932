/*
 * Drives the road part of the game through scripted play in xUnit facts. The constructor builds
 * the road, wander zone, phone, mailbox, department, monitor line and work desk as bare
 * GameObjects. It wires their references into wanderZone, monitorLine and workingPlace and puts
 * the player on the zone's ground. Each fact advances time with Run, moves or aims the player with
 * Walk and Look, presses keys with Tap, and checks the hint text, the chat, the player's parent
 * and which rooms are active. Answer, Reply, Sends and Stamps loop over repeated interactions and
 * return counts that facts compare with expected round sizes.
 */
using System;
using UnityEngine;
using Xunit;

// The road routine: wander zone, phone, mailbox, department forms, monitor line, work desk. Prefabs sit
// under an inactive holder; interactive things carry `attributes`, so other scripts leave the hint be.
public class RoadTests : GameTest {
	/// <summary>
	/// Room roots are kept so facts can check activeSelf and compare each one with the player's
	/// current parent.
	/// </summary>
	readonly GameObject phoneObj, mailBox, dep, line, wpObj, lastRoom;
	readonly wanderZone zone;
	readonly iphone phone;
	readonly monitorLine belt;
	readonly workingPlace wp;
	/// <summary>
	/// Facts read this source's isPlaying and pitch to see how far the line rounds have sped the
	/// clock.
	/// </summary>
	readonly AudioSource clock;
	static readonly Vector3 O = Vector3.zero;
	static readonly Type Snd = typeof(AudioSource);
	/// <summary>
	/// Look calls reuse Z.y as the standing height, so the player stays level with the ground while
	/// facing a raised target.
	/// </summary>
	static readonly Vector3 Z = V(551.94993f, 3.031443f, 18.699457f); // the wander zone's ground

	public RoadTests() {
		var assets = Part("assets", null, O);
		// The holder is deactivated before any prefab is attached, so the prefabs stay inert and
		// only their clones take part.
		assets.SetActive(false);
		zone = Road();
		// The road is the zone's parent; the phone's ns sound object hangs from it.
		GameObject ground = zone.gameObject, road = ground.transform.parent.gameObject;

		// The phone rests where phoneFixed puts it, at the size drop gives it.
		phoneObj = Part("iphone", ground, V(-500, 1.9f, 502), V(0.02f, 0.035f, 0.002f), typeof(Rigidbody), Snd, Snd, typeof(attributes));
		// Scale 100 turns the 0.02 x 0.035 x 0.002 collider into about 2 x 3.5 x 0.2 world units.
		phoneObj.transform.localScale = Vector3.one * 100;
		// Still() reads isKinematic, so facts treat the switch to non-kinematic as the moment the
		// phone drops.
		phoneObj.GetComponent<Rigidbody>().isKinematic = true;
		Part("screen", phoneObj, O);
		phone = phoneObj.AddComponent<iphone>();
		// One prefab serves both her and the player's messages; Chat reads the TextMesh of the
		// newest clone under the screen child.
		phone.herMesPF = phone.playerMesPF = Part("message", assets, O, null, typeof(Animator));
		Part("text", phone.herMesPF, O, null, typeof(TextMesh));
		phone.ns = Part("ns", road, O, null, Snd);

		// Like the phone, the mailbox waits high up and kinematic until its drop.
		mailBox = Part("mailBox", ground, V(0, 300, 50), V(0.6f, 0.1f, 0.6f), typeof(Rigidbody), Snd, Snd, typeof(mailBoxDrop));
		mailBox.GetComponent<BoxCollider>().center = V(0, -0.5f, 0);
		mailBox.GetComponent<Rigidbody>().isKinematic = true;
		// The door is child 0 and the letter child 1; the first fact finds them by these indices,
		// so the order of these calls matters.
		Part("mailboxDoor", mailBox, V(0, 0.5f, -0.3f), V(0.6f, 0.6f, 0.05f), typeof(Animator), Snd, typeof(attributes), typeof(mailbox));
		var letter = Part("letterDepartament", mailBox, V(0, 0.5f, 0), V(0.3f, 0.2f, 0.05f), Snd, typeof(MeshRenderer), typeof(attributes));

		dep = Part("departament", null, V(0, 500, 0));
		var forms = Part("forms", dep, O);
		// Six monitors step 0.4 along z, from -4.5 to -2.5; the department fact reaches them as
		// forms children 0 to 5.
		for (int i = 0; i < 6; i++) Monitor(forms, V(1, 1.9f, -4.5f + 0.4f * i), false);
		Part("floor", dep, O, V(20, 0.2f, 20));
		dep.AddComponent<departament>();
		// The department stays hidden until the letter, or a fact, activates it.
		dep.SetActive(false);
		letter.AddComponent<letterDepartament>().departamentObj = dep;
		Part("departamentSound", null, O, null, Snd, Snd);
		clock = Part("clockTicking", null, O, null, Snd, typeof(clockSound)).GetComponent<AudioSource>();

		line = Part("departamentLine", null, V(0, 600, 0));
		belt = Part("monitorLine", line, V(-1, 1.3f, -7.6f)).AddComponent<monitorLine>();
		belt.transform.eulerAngles = V(0, 90, 0);
		// The line's prefab gets the extra model, pieces and crushable body that Sends relies on.
		belt.monitorPF = Monitor(assets, O, true);
		Part("floor", line, O, V(20, 0.2f, 20));
		line.SetActive(false);

		// The Animator lets the desk fact check for the "mess" state.
		wpObj = Part("workingPlace", null, V(0, 700, 0), null, Snd, typeof(Animator));
		Part("docs", wpObj, O);
		wp = wpObj.AddComponent<workingPlace>();
		// The desk is a separate root at the same height; its AudioSource is expected to play
		// after the last stamp.
		wp.desk = Part("desk", null, V(0, 700, 0), V(10, 0.2f, 10), Snd);
		wp.docColumn = Part("docColumn", null, O, null, typeof(MeshRenderer));
		// Two materials are needed because screens and documents are read through materials[1].
		wp.docColumn.GetComponent<Renderer>().materials = Two();
		wp.stamp2 = new Material();
		wp.departamentLine = line;
		// Under the holder at the origin, this local position equals the world position of the
		// printed document.
		wp.docPF = Part("doc", assets, V(-1.35f, 702.75f, 0.9f), V(0.3f, 0.05f, 0.4f), typeof(Animator), typeof(MeshRenderer), typeof(attributes));
		wp.docPF.GetComponent<Renderer>().materials = Two();
		var stamps = wp.docPF.AddComponent<docScript>();
		// Both stamp slots share one material; Stamps checks that a fresh document's materials[1]
		// is not it yet.
		stamps.stamp = stamps.stamp2 = new Material();
		wpObj.SetActive(false);
		Part("stampObj", null, O, null, typeof(Animator), Snd);
		lastRoom = Part("lastRoom", null, O);
		lastRoom.SetActive(false);

		// These links let the zone and the line hand the player on from room to room.
		belt.workingPlaceObj = zone.workingPlace = wpObj;
		zone.iphoneObj = phoneObj;
		zone.mailBox = mailBox;
		zone.departamentLine = line;
		zone.lastRoom = lastRoom;
		PlayerRig.player.transform.position = Z;
		// A 40 degree downward pitch keeps ground-level targets in view.
		PlayerRig.camera.transform.localRotation = Quaternion.Euler(40, 0, 0);
	}

	[Fact]
	public void WanderingDropsThePhoneItsChatSendsOnToTheMailboxAndTheLetterToTheDepartment() {
		// Four seconds lets the opening text finish, as in every fact.
		Run(4);
		// The game is paused and resumed before the road starts.
		PauseAndBack();
		var bus = Part("bus", null, Z, null, typeof(Animator), typeof(busMainScript)).GetComponent<busMainScript>();
		bus.isLate = true;
		bus.StartCoroutine(bus.late()); // the bus missed after the psychologist
		TheRoadBegins();
		// Walking 4.2 s forward covers the trigger distance for the phone's drop.
		Walk(4.2f, 0);
		Run(7);
		// Kinematic again after seven seconds means the phone fell and came to rest.
		Assert.True(Still(phoneObj));
		Assert.Equal("It's all pointless", Chat());
		Answer("I don't think so...", "You're just wasting\nyour time");
		Answer("But I really want to\nfind it", "Then continue your\nstupid wandering");
		Assert.True(Still(mailBox));
		// Turning 90 degrees and walking again covers fresh distance for the mailbox's drop.
		Walk(4.2f, 90);
		Run(5);
		var door = mailBox.transform.GetChild(0).gameObject;
		Vector3 d = door.transform.position;
		// The player stands one unit in front of the door (smaller z) at ground height.
		Look(door, V(d.x, Z.y, d.z - 1));
		Assert.Equal("advice: E: OPEN\n", Seen());
		Tap("Interact");
		Assert.Equal("openDoor", door.GetComponent<Animator>().state);
		Look(mailBox.transform.GetChild(1).gameObject, V(d.x, Z.y, d.z - 1));
		Assert.Equal("advice: E: TAKE\n", Seen());
		Tap("Interact");
		Run(1.1f);
		Assert.Equal("black text: Oh no...\n", Seen());
		Tap("Interact"); // again, still at the letter: the sequence runs once
		Run(4);
		Assert.Equal("black text: A letter from the\ndepartment.\n", Seen());
		Run(1.5f);
		Assert.True(dep.activeSelf);
		// Being parented to the department is how the facts detect the teleport.
		Assert.Same(dep.transform, Parent);
		Vector3 arrived = PlayerRig.player.transform.position;
		Walk(1.5f, 0);
		// Moving more than 5 units in 1.5 s shows the player can walk freely inside the
		// department.
		Assert.True(Vector3.Distance(arrived, PlayerRig.player.transform.position) > 5);
		phone.ablePunch = phone.answerModeF = phone.ableAnswer = true; // as "I will find the milk!" leaves the chat
		float landed = phoneObj.transform.position.y;
		Look(phoneObj, V(phoneObj.transform.position.x, Z.y, phoneObj.transform.position.z - 1.2f));
		Tap("InteractF");
		Run(0.3f);
		Assert.True(phoneObj.transform.position.y > landed + 1); // the punched phone flies up
	}

	[Fact]
	public void EachSentFormLightsTheNextMonitorThenOhJeezSendsBackToTheRoad() {
		Run(4);
		dep.SetActive(true); // as the letter does
		var forms = dep.transform.GetChild(0);
		// A monitor's children are number, label, screen and sendButton in that order, so child 2
		// is the screen and materials[1] is its face.
		Func<int, Color> screen = i => forms.GetChild(i).GetChild(2).GetComponent<Renderer>().materials[1].color;
		for (int i = 0; i < 5; i++) {
			Run(1.1f);
			Look(forms.GetChild(i).GetChild(3).gameObject, dep.transform.TransformPoint(V(0.35f, 1.35f, -3.5f)));
			Assert.Equal("advice: E: SEND\n", Seen());
			// The current form is lit grey at 0.4 while the next is still black.
			Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), screen(i));
			Assert.Equal(Color.black, screen(i + 1));
			Tap("Interact");
			Run(0.5f);
			// Child 1, the label, reads DONE once the form is sent.
			Assert.Equal("DONE", forms.GetChild(i).GetChild(1).GetComponent<TextMesh>().text);
		}
		// After the fifth send the sixth screen lights and the closing line follows about ten
		// seconds later.
		Run(10.1f);
		Assert.Equal("black text: Oh, jeez\n", Seen());
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), screen(5));
		Run(1.5f);
		Assert.Same(zone.transform, Parent);
		Assert.False(dep.activeSelf);
		Assert.True(zone.ableCheck && zone.triggerDistance == 100 && !zone.inStage);
	}

	[Fact]
	public void TenSentMonitorsOnTheLineThenTheDeskAndTheClockSpeedsUp() {
		Run(4);
		Reply(4, "I'll send it.", "Of course you will"); // after "But you forgot to send the form #745"
		Run(2);
		Assert.Same(line.transform, Parent);
		Assert.True(clock.isPlaying);
		// The first round on the line is expected to take ten sends and bring the pitch to 0.7.
		Assert.Equal(10, Sends(false));
		Assert.Equal(0.7f, clock.pitch, 3);
		Assert.True(wpObj.activeSelf);
		Assert.Same(wpObj.transform, Parent);
	}

	[Fact]
	public void LastDeskRoundTakesSevenFStampsThenThatsBetterEndsTheRoad() {
		Run(4);
		wp.visitStage = 5;
		wpObj.SetActive(true); // as the line's last round does
		Run(0.6f);
		PauseAndBack();
		Look(GameObject.Find("doc(Clone)"), wpObj.transform.TransformPoint(V(-1.35f, 2.28f, -0.04f)));
		Tap("Interact");
		Assert.Equal("advice: F: STAMP\n", Seen());
		Assert.Equal(7, Stamps("InteractF"));
		Assert.Equal("mess", wpObj.GetComponent<Animator>().state);
		Assert.True(wp.desk.GetComponent<AudioSource>().isPlaying);
		Run(2.5f);
		Assert.Equal("black text: That's better.\n", Seen());
		Assert.Null(Parent);
		Assert.True(lastRoom.activeSelf);
		Assert.False(wpObj.activeSelf);
	}

	[Fact]
	public void DropsComeOnlyAfterTheTriggerDistanceIsWalkedSinceWandering() {
		Run(4);
		Walk(5, 0); // before wandering nothing counts
		zone.wandering();
		Run(8.6f); // standing (and the radio line) counts nothing
		Walk(3.8f, 0);
		Assert.True(Still(phoneObj));
		Walk(0.3f, 0);
		Assert.False(Still(phoneObj));
		Assert.InRange(phoneObj.transform.position.y, 90, 100);
		Walk(6, 180); // the mailbox waits for the phone's chat
		Assert.True(Still(mailBox));
	}

	[Fact]
	public void PhoneRepliesByStepTeleportingToWorkAndToTheDepartment() {
		Run(4);
		Reply(3, "But I'm a student.", "No one cares"); // after "The work is waiting for you"
		Run(1);
		Assert.True(wpObj.activeSelf);
		Assert.Same(wpObj.transform, Parent);
		Reply(5, "Yes.", "Yes."); // after "You have to do it"
		Assert.Same(line.transform, Parent);
		phone.answerModeF = true; // after "Hurry up" the answers are by F
		Reply(8, "No.", "What?", "InteractF");
		Answer("I will find the milk!", "You won't succeed.", "InteractF");
		PlayerRig.player.transform.parent = null;
		Look(phoneObj, PlayerRig.player.transform.position);
		Tap("Interact");
		Assert.True(Still(phoneObj));
		Tap("InteractF");
		Run(4);
		Assert.Same(line.transform, Parent);
	}

	[Fact]
	public void LineRoundsTake5_3_1SendsThen7CrushesAndOnlyTheFirstFourSpeedTheClock() {
		Run(4);
		// visitStage is set by hand so the rounds below start from that stage.
		belt.visitStage = 1;
		var taken = new int[4];
		for (int r = 0; r < 4; r++) {
			line.SetActive(true); // as departamentTeleport does
			// Only the fourth round crushes with F; the others send with E.
			taken[r] = Sends(r == 3);
			Assert.Same(wpObj.transform, Parent);
		}
		Assert.Equal(new[] { 5, 3, 1, 7 }, taken);
		Assert.Equal(1.1f, clock.pitch, 3);
	}

	[Fact]
	public void DeskRoundsEndAt20_5_3_1_1DocumentsEachAsTheCodeSays() {
		Run(4);
		zone.firstSay = false; // the road's drops are behind
		zone.dropStage = 5;
		string[] ends = { "black text: I think my brain\nis melting.\n", "You have to do it", "You must do it", "Do it", "black text: I think I got lost\n" };
		var taken = new int[5];
		for (int r = 0; r < 5; r++) {
			wpObj.SetActive(true); // as the line does
			taken[r] = Stamps("Interact");
			Run(1.1f);
			Assert.Same(zone.transform, Parent);
			Assert.False(wpObj.activeSelf);
			// Rounds 0 and 4 end in black text and the rest end in a chat line.
			Assert.Equal(ends[r], r == 0 || r == 4 ? Seen() : Chat());
			// In round 3 no hint is left on screen.
			if (r == 3) Assert.Equal("", Seen());
			Run(2);
		}
		Assert.Equal(new[] { 20, 5, 3, 1, 1 }, taken);
		// The trigger distance is expected to be 50 after the desk rounds, not the 20 Road() sets.
		Assert.True(zone.ableCheck && zone.triggerDistance == 50);
	}

	// The road where the radio line puts it; its ground is the wander zone.
	internal static wanderZone Road() {
		var road = Part("road", null, V(87.34993f, 3.031443f, -8.300543f));
		// World position: x 87.34993 + 464.6 = 551.94993, z -8.300543 + 27 = 18.699457, y
		// 3.031443, which is exactly Z.
		var ground = Part("wanderZone", road, V(464.6f, 0, 27), V(2000, 1, 2000), Snd);
		// A 1-high box centred at -0.5 spans local y -1 to 0, so its top face lies on the ground's
		// origin.
		ground.GetComponent<BoxCollider>().center = V(0, -0.5f, 0);
		var zone = ground.AddComponent<wanderZone>();
		zone.triggerDistance = 20;
		return zone;
	}

	// The late bus drives off and the road begins 3 s after: the radio line shows, the player is on the road.
	internal static void TheRoadBegins() {
		// This polls in 0.1 s steps, up to 300 times (30 s), until the player's parent is named
		// road; ?. handles an unparented player.
		for (int i = 0; i < 300 && Parent?.name != "road"; i++) Run(0.1f);
		Assert.Equal("black text: I guess you shouldn't\ntrust road radio.\n", Seen());
		Run(2.5f); // the line's time, the player held
	}

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	static Material[] Two() { return new[] { new Material(), new Material() }; }

	/// <summary>
	/// The object is parented without keeping its world position, given an optional BoxCollider of
	/// the box size, and then gets each listed component in order. Repeating Snd gives several
	/// AudioSources.
	/// </summary>
	static GameObject Part(string name, GameObject parent, Vector3 at, Vector3? box = null, params Type[] parts) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = at;
		if (box.HasValue) g.AddComponent<BoxCollider>().size = box.Value;
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}

	// A form's monitor, or the line's prefab (its parts under a model, a crushable body, the pieces).
	static GameObject Monitor(GameObject parent, Vector3 at, bool onLine) {
		var m = Part("monitor", parent, at, null, Snd, typeof(Animator));
		// On the line the visible parts go under a model child, so the monitor's child 0 is the
		// model and child 1 is the pieces.
		var model = onLine ? Part("model", m, O, null, typeof(Animator)) : m;
		foreach (var text in new[] { "number", "label" }) Part(text, model, O, null, typeof(TextMesh));
		Part("screen", model, O, null, typeof(MeshRenderer)).GetComponent<Renderer>().materials = Two();
		var send = Part("sendButton", model, onLine ? V(-0.35f, 0.5f, 0) : O, Vector3.one * 0.15f, typeof(MeshRenderer), typeof(attributes)).AddComponent<button>();
		if (!onLine) return m;
		send.isLinePart = send.ableOpen = true;
		// Pieces start hidden; Sends expects them to appear only when the monitor is crushed.
		Part("pieces", m, O).SetActive(false);
		var body = m.AddComponent<BoxCollider>();
		body.center = V(0, 0.3f, 0);
		body.size = V(0.6f, 0.8f, 0.6f);
		// The crushable body starts disabled.
		body.enabled = false;
		m.AddComponent<oneMonitorLine>().targetZ = -8;
		return m;
	}

	static void Look(GameObject g, Vector3 from) {
		PlayerRig.StandAndLook(from, g);
		// One 0.1 s step lets the hint text catch up with the new view.
		Run(0.1f);
	}

	internal static void Walk(float seconds, float yaw) {
		PlayerRig.player.transform.rotation = Quaternion.Euler(0, yaw, 0);
		PlayerRig.camera.transform.localRotation = Quaternion.Euler(40, 0, 0);
		// Holding Vertical at 1 walks forward for the given time, so distance depends on the
		// player's speed.
		Input.SetAxis("Vertical", 1);
		Run(seconds);
		Input.SetAxis("Vertical", 0);
	}

	static string Seen() { return PlayerRig.Seen(); }
	static bool Still(GameObject g) { return g.GetComponent<Rigidbody>().isKinematic; }
	static Transform Parent { get { return PlayerRig.player.transform.parent; } }

	// The last message on the phone's screen.
	string Chat() {
		var s = phoneObj.transform.GetChild(0);
		// The result is an empty string when no message has been shown yet.
		return s.childCount == 0 ? "" : s.GetChild(s.childCount - 1).GetComponentInChildren<TextMesh>().text;
	}

	void Answer(string mine, string hers, string key = "Interact") {
		Vector3 p = phoneObj.transform.position;
		Look(phoneObj, V(p.x, Z.y, p.z - 1.2f));
		// The hint names E for Interact and F for any other key.
		Assert.Equal("advice: " + (key == "Interact" ? "E" : "F") + ": ANSWER\n", Seen());
		Tap(key);
		// The player's line appears within 0.5 s and her reply within the next 2.6 s.
		Run(0.5f);
		Assert.Equal(mine, Chat());
		Run(2.6f);
		Assert.Equal(hers, Chat());
	}

	// The phone waits for answer `step`, as the chat leaves it by then; the player gives it.
	void Reply(int step, string mine, string hers, string key = "Interact") {
		// The index is set one below the step so the next answer is the step-th.
		phone.playerMesNum = step - 1;
		phone.ableAnswer = true;
		Answer(mine, hers, key);
	}

	// Sends (or crushes) the line's lit monitor until the line is left; how many it took.
	int Sends(bool crush) {
		int n = 0;
		// The loop ends when the line deactivates itself; the cap of 20 stops a stuck line from
		// looping forever.
		for (; line.activeSelf && n < 20; n++) {
			Run(0.5f);
			// Child 3 of the belt is the monitor in front of the player.
			var lit = belt.transform.GetChild(3);
			var screen = lit.GetChild(0).GetChild(2).GetComponent<Renderer>().materials[1];
			Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), screen.color); // the one in front is lit
			Assert.Equal("Legacy Shaders/Self-Illumin/Bumped Diffuse", screen.shader.name);
			var pieces = lit.GetChild(1).gameObject;
			Look(crush ? lit.gameObject : lit.GetChild(0).GetChild(3).gameObject, line.transform.TransformPoint(V(0, 1.25f, -6.42f)));
			if (!crush) Assert.Equal("advice: E: SEND\n", Seen());
			Tap(crush ? "InteractF" : "Interact");
			// Pieces become active at once on a crush and stay hidden on a send.
			Assert.Equal(crush, pieces.activeSelf);
			Run(0.6f);
		}
		return n;
	}

	// Stamps the printed documents until none is ready; how many it took.
	int Stamps(string key) {
		// There is no bound: it returns the count as soon as no usable document is left.
		for (int n = 0; ; n++) {
			Run(0.6f);
			// The desk must be active for GameObject.Find to see docs, so an inactive desk counts
			// as no documents.
			var docs = wpObj.activeSelf ? GameObject.Find("docs").transform : null;
			var doc = docs == null || docs.childCount == 0 ? null : docs.GetChild(docs.childCount - 1).GetComponent<docScript>();
			if (doc == null || !doc.ableUse) return n;
			Assert.NotSame(doc.stamp, doc.GetComponent<Renderer>().materials[1]); // each document comes out unstamped
			Look(doc.gameObject, wpObj.transform.TransformPoint(V(-1.35f, 2.28f, -0.04f)));
			// With F the hint reads STAMP until docsMount reaches 7, then END IT.
			Assert.Equal("advice: " + (key == "Interact" ? "E: STAMP" : wp.docsMount < 7 ? "F: STAMP" : "F: END IT") + "\n", Seen());
			Tap(key);
			Run(0.4f);
		}
	}
}
