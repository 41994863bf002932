/*
 * Each test builds the cinema scene out of bare GameObjects with the names it later finds them by,
 * fills the script fields it needs, and then plays it as the player would: standing before a
 * thing, checking the advice the rig reports, tapping Interact, walking into trigger boxes and
 * letting game time pass. The asserts read what PlayerRig reports as seen, object and component
 * state, the scenes recorded by SceneManager and the saved prefs. Long waits use Slow's
 * quarter-second frames, while Look takes single 1/60 s frames. The constructor runs before every
 * test and leaves the player facing a distant wall.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Cinema: hall, '90s film town, ticket desk, milk exit.
public class CinemaTests : GameTest {
	readonly GameObject wall;
	GameObject screen, ryas, movieLevel, chairCam, door2;
	cinemaStart projector;

	public CinemaTests() {
		// The wall is 1000 by 1000 units and 200 ahead on z, so looking at it means looking at no
		// scene object; the tests turn to it to look away.
		wall = PlayerRig.Box("wall", new Vector3(0, 0, 200), new Vector3(1000, 1000, 1), false, new GameObject("walls"));
		PlayerRig.StandAndLook(Vector3.zero, wall);
		// Slow(4) is 16 frames of 0.25 s.
		Slow(4); // past the opening
	}

	static string Seen => PlayerRig.Seen();
	static AudioSource Music => PlayerRig.main.bgMusic;
	/// <summary>
	/// Run counts frames while t stays below seconds minus half a step, so times round down to the
	/// quarter-second grid: Slow(4.1f) runs t = 0 … 3.75, since 4.0 is not below 3.975, which is 16
	/// frames and 4 s, and Slow(21.5f) runs 86 frames.
	/// </summary>
	static void Slow(float s) => PlayerLoop.Run(s, 0.25f);
	static GameObject F(string name) => GameObject.Find(name);
	/// <summary>
	/// Gets a component of any type T from the object of that name, so Animator, TextMesh and
	/// cinemaDoorPuzzle come through it as well as AudioSource.
	/// </summary>
	static T Sound<T>(string name) => F(name).GetComponent<T>();

	// A thing of the scene, with sound, renderer, animator; Thing: one the player uses, at (x, 0, 0).
	static GameObject Obj(string name, bool active = true) {
		// Each gets an AudioSource, a MeshRenderer and an Animator, so a script reading one of
		// these from it finds it.
		var g = new GameObject(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<MeshRenderer>();
		g.AddComponent<Animator>();
		// SetActive comes last, so an inactive object carries its components from the start;
		// PlayerLoop calls Awake only on components whose object is active in the hierarchy, so
		// they wake when it is switched on.
		g.SetActive(active);
		return g;
	}
	static GameObject Thing(string name, float x, GameObject parent = null, bool attributes = true) {
		GameObject g = Obj(name);
		// Parent first, then position: transform.position is world space, so the thing lands at x
		// whatever the parent is.
		g.transform.SetParent(parent?.transform);
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		if (attributes) g.AddComponent<attributes>();
		return g;
	}
	/// <summary>
	/// Returns the added component, not its object.
	/// </summary>
	static T With<T>(string name) where T : Component => Obj(name).AddComponent<T>();

	// Stands before a thing and looks at it; Use then presses E (advice checked).
	static void Look(GameObject g) {
		// Stands 0.5 below and 0.56 in front (toward −z) of the thing, then runs one 1/60 s frame
		// so the scripts see the new look before anything is asserted.
		PlayerRig.StandAndLook(g.transform.position + new Vector3(0, -0.5f, -0.56f), g);
		PlayerLoop.Frame();
	}
	static void Use(GameObject g, string advice = null) {
		Look(g);
		// An empty advice asserts that nothing is shown at all; null skips the check.
		if (advice != null) Assert.Equal(advice == "" ? "" : "advice: E: " + advice + "\n", Seen);
		Tap("Interact");
	}
	/// <summary>
	/// Same height as Look uses; the 0.1 s afterwards gives the trigger boxes frames to register
	/// the player.
	/// </summary>
	static void Go(float x, float z) { PlayerRig.player.transform.position = new Vector3(x, -0.5f, z); Run(0.1f); }

	// The hall: screen, reels, projector, chair camera, puzzle door, gramophone.
	void Hall() {
		screen = Obj("screenCinema");
		Obj("tableWithReels");
		ryas = Obj("projectorRyas", false);
		movieLevel = Obj("movieLevel", false);
		foreach (string film in new[] { "Godzilla", "TopHat" }) {
			// The collider's x is the film name's length, so the Godzilla reel sits at 8 and
			// TopHat at 6, apart from the projector at 12, the chair at 14 and the puzzle door at
			// 16; each reel gets its own inactive elevatorWall, so two objects carry that name.
			var reel = Thing("collider" + film, film.Length, Obj("reel" + film)).AddComponent<cinemaReel>();
			reel.elevatorWall = Obj("elevatorWall", false);
			reel.movieLevel = movieLevel;
		}
		projector = Thing("colliderProjector", 12).AddComponent<cinemaStart>();
		projector.activeObject = ryas;
		projector.movSeat = new MovieTexture();
		projector.reel1 = Obj("reel1");
		projector.reel2 = Obj("reel2");
		chairCam = Obj("cinemaCamera", false);
		chairCam.AddComponent<Camera>();
		chairCam.transform.SetParent(Obj("cameraChairCinema").transform);
		Thing("doorCinemaPuzzleEvent", 16).AddComponent<cinemaDoorPuzzle>();
		Obj("door1CinemaPuzzle");
		door2 = Obj("door2CinemaPuzzle");
		Obj("Gramophone").GetComponent<AudioSource>().volume = 0.05f;
		// The trigger box at (16, 0, 8) is where Go(16, 8) walks the player in the puzzle test;
		// the chained assignment gives all three deleteObject fields the one "hall" object, whose
		// destruction that test checks.
		var off = PlayerRig.Box("cinemaCollider", new Vector3(16, 0, 8), Vector3.one * 2, true).AddComponent<cinemaMusicOff>();
		off.deleteObject1 = off.deleteObject2 = off.deleteObject3 = Obj("hall");
	}

	// A reel into the projector.
	void Project(string film, string advice = null) {
		Use(F("collider" + film), advice);
		Use(projector.gameObject, "USE");
	}

	cinemaChair Chair() {
		var chair = Thing("chairCinema", 14).AddComponent<cinemaChair>();
		chair.cinemaCamera = chairCam.GetComponent<Camera>();
		chair.GodzillaMovie = new MovieTexture();
		chair.countDownIntro = new MovieTexture();
		chair.projectorRyas = ryas;
		chair.retroBgMusic = new AudioClip();
		chair.movieLevel = movieLevel;
		// The film level is moved to (0, −40, 60); the TopHat test expects the player at exactly
		// this position after the countdown.
		movieLevel.transform.position = new Vector3(0, -40, 60);
		Use(chair.gameObject);
		return chair;
	}

	[Fact]
	public void ReelIntoProjectorPlaysTheFilm() {
		Hall();
		PauseAndBack();
		Project("Godzilla", "REALLY BAD AND USELESS \"GODZILLA VS KING-KONG\" MOVIE");
		// The taken reel is gone, an elevator wall is shown and build index 3 is recorded as
		// unloaded.
		Assert.True(F("reelGodzilla") == null && F("elevatorWall").activeSelf && SceneManager.unloaded.Contains(3));
		Assert.True(ryas.activeSelf && projector.movSeat.isPlaying && projector.placedMovie == "Godzilla");
		Assert.Equal(-36.4f, projector.reel1.transform.position.y);
		// Once a film is in, the other reel's collider shows no advice.
		Look(F("colliderTopHat"));
		Assert.Equal("", Seen);
	}

	[Fact]
	public void GodzillaSeatStandAndItsEndOpensThePuzzleDoor() {
		Hall();
		Project("Godzilla");
		cinemaChair chair = Chair();
		Assert.True(chairCam.activeSelf && chair.GodzillaMovie.isPlaying && PlayerRig.player.GetComponent<AudioSource>().mute);
		Run(0.6f);
		Use(chair.gameObject, "STAND UP");
		Assert.False(chairCam.activeSelf || PlayerRig.player.GetComponent<AudioSource>().mute);
		PauseAndBack();
		// Slow(66) is 264 quarter-second frames; by then the projector is muted, ryas hidden and
		// door2 turned to between 80 and 100 degrees.
		Slow(66);
		Assert.True(projector.GetComponent<AudioSource>().mute && !ryas.activeSelf);
		Assert.InRange(door2.transform.eulerAngles.y, 80, 100);
	}

	[Fact]
	public void TopHatCountdownTakesThePlayerIntoTheFilm() {
		Hall();
		Project("TopHat");
		Assert.True(movieLevel.activeSelf);
		cinemaChair chair = Chair();
		Assert.True(chair.countDownIntro.isPlaying && chairCam.activeSelf);
		Vector3 seat = PlayerRig.player.transform.position;
		// Clears what was logged so far, so the later Assert.Empty covers only the countdown
		// frames.
		PlayerLoop.errors.Clear(); // saveSystem's, on a fresh save
		Input.SetAxis("Vertical", 1); // the seat holds the player through the countdown
		// 24 frames with Vertical held; the seat position is then compared exactly.
		Slow(6);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(seat, PlayerRig.player.transform.position);
		Assert.Empty(PlayerLoop.errors);
		// Slow(6.1f) is 6 s like Slow(6), so the film-level position is checked 12 s after sitting
		// down.
		Slow(6.1f);
		Assert.False(chairCam.activeSelf);
		Assert.Equal(movieLevel.transform.position, PlayerRig.player.transform.position);
		Assert.True(Music.clip == chair.retroBgMusic && Music.isPlaying && !Music.mute);
	}

	// Holder1 shows the tie, Holder2 the helmet; showerHolder1/2 are their hooks.
	cinemaDoorPuzzle Holders() {
		Hall();
		var all = new List<GameObject>();
		foreach (string n in new[] { "Holder1_tie", "Holder1_helmet", "Holder2_tie", "Holder2_helmet" })
			all.Add(Thing(n, all.Count + 20, Obj(n.Remove(7))));
		// Switching off Holder1's helmet and Holder2's tie starts with the tie on Holder1 and the
		// helmet on Holder2.
		all[1].SetActive(false);
		all[2].SetActive(false);
		for (int i = 0; i < 6; i++) {
			// i 0–3 put takeCinemaPuzzle on the four items; i 4 and 5 make the hooks showerHolder1
			// and showerHolder2 at x 24 and 25 with takeEmptyCinemaPuzzle; dynamic lets the one
			// block below set the same-named fields on either type.
			dynamic s = i < 4 ? (object)all[i].AddComponent<takeCinemaPuzzle>() : Thing("showerHolder" + (i - 3), i + 20).AddComponent<takeEmptyCinemaPuzzle>();
			s.Holder1_tie = all[0];
			s.Holder1_helmet = all[1];
			s.Holder2_tie = all[2];
			s.Holder2_helmet = all[3];
			// Only the hooks get adviceText, and only showerHolder1 is marked Holder1.
			if (i > 3) s.adviceText = PlayerRig.main.adviceText;
			if (i == 4) s.Holder1 = true;
		}
		return Sound<cinemaDoorPuzzle>("doorCinemaPuzzleEvent");
	}

	[Fact]
	public void HelmetRefusedHungBackTieSwappedOpensHallGoesQuiet() {
		cinemaDoorPuzzle door = Holders();
		PauseAndBack();
		Use(F("Holder2_helmet"));
		// With the helmet worn the door shows no advice, and a second later door2 is still at 0.
		Use(door.gameObject, "");
		Run(1);
		Assert.True(door.playerWear == "helmet" && door2.transform.eulerAngles.y == 0);
		// Hanging the helmet on the empty hook showerHolder2 clears what is worn and brings the
		// helmet object back.
		Use(F("showerHolder2"), "PUT");
		Assert.True(door.playerWear == "" && F("Holder2_helmet") != null);
		Use(F("Holder2_helmet"));
		Use(F("Holder1_tie"));
		// Taking the helmet again and then using the tie swaps them: the helmet appears on Holder1
		// and the tie is gone.
		Assert.True(F("Holder1_helmet") != null && F("Holder1_tie") == null);
		Use(door.gameObject, "OPEN");
		Run(1.2f);
		Assert.InRange(door2.transform.eulerAngles.y, 80, 82);
		// Walks into the cinemaCollider trigger at (16, 8); 2.5 s later door2 is shut, the
		// gramophone silent and "hall" destroyed.
		Go(16, 8);
		Run(2.5f);
		Assert.True(door2.transform.eulerAngles.y == 0 && Sound<AudioSource>("Gramophone").volume <= 0 && F("hall") == null);
	}

	// The ticket man, the tickets and their zone, the door behind the desk.
	monologTextScript Desk() {
		var man = Thing("ticketMan", 30).AddComponent<monologTextScript>();
		// Seven slots, all null.
		man.violinSounds = new AudioClip[7];
		Obj("Gramophone");
		With<TextMesh>("monologText");
		// The zone spans x 28.8 to 31.2, y −1.1 to −0.1 and z −1.16 to 0.04, so the spot Look
		// stands on for the man, (30, −0.5, −0.56), and for either ticket lies inside it, while
		// Go(30, −3) leaves it.
		GameObject zone = PlayerRig.Box("ticketCollider", new Vector3(30, -0.6f, -0.56f), new Vector3(2.4f, 1, 1.2f), true);
		zone.AddComponent<ticketCollider>();
		With<doorScript>("doorTicket");
		foreach (string t in new[] { "ticketMilk", "ticketExit" }) {
			// The milk ticket sits 0.6 left of the man and the exit ticket 0.6 right.
			var ticket = Thing(t, t == "ticketMilk" ? 29.4f : 30.6f).AddComponent<takeTicket>();
			ticket.isMilkTicket = t == "ticketMilk";
			ticket.ableBuy = true;
			ticket.defaultSign = Obj("sign");
			ticket.ticketCollider = zone;
			Obj("mesh").transform.SetParent(ticket.transform);
		}
		return man;
	}

	static string Anim(string name) => Sound<Animator>(name).state;

	[Fact]
	public void TicketManTalksWhileWatchedMilkTicketLoadsEight() {
		monologTextScript man = Desk();
		PauseAndBack();
		Material lamp = With<ticketLamp>("ticketLamp").GetComponent<Renderer>().material;
		Run(1.5f);
		// After 1.5 s the lamp's emission is orange, (1, 0.5, 0).
		Assert.Equal(new Color(1, 0.5f, 0, 1), lamp.GetColor("_EmissionColor"));
		Look(man.gameObject);
		Run(3);
		var words = Sound<TextMesh>("monologText");
		Assert.Equal("Greetings, dear visitor!", words.text);
		Look(wall);
		// Ten seconds looking at the wall, 40 frames, leave the first line showing.
		Slow(10);
		Assert.Equal("Greetings, dear visitor!", words.text);
		Look(man.gameObject);
		// 36 more seconds of watching reach the last line and the milk ticket's ticketShow
		// animation.
		Slow(36);
		Assert.Equal("So what would you choose?\nDream or opportunity?", words.text);
		Assert.Equal("ticketShow", Anim("ticketMilk"));
		// Stepping out of the zone plays the exit ticket's animation in reverse, and looking at
		// the man again plays it forward.
		Go(30, -3);
		Assert.Equal("ticketShow2Reverse", Anim("ticketExit"));
		Look(man.gameObject);
		Assert.Equal("ticketShow2", Anim("ticketExit"));
		Look(F("ticketExit")); // looked at, then the milk ticket taken: only that one
		Use(F("ticketMilk"));
		// SceneManager.loaded holds build index 8 alone.
		Assert.Equal(new object[] { 8 }, SceneManager.loaded);
		Run(1.6f);
		Assert.True(Anim("doorTicket") == "openAnimation" && F("ticketMilk") == null && F("ticketCollider") == null);
	}

	[Fact]
	public void ExitTicketLoadsSevenRefusesMilkDoorShutsBehind() {
		Desk();
		Transform door = Obj("Door_Wood_Exit_Default").transform;
		door.rotation = Quaternion.Euler(0, 0, -90);
		PlayerRig.Box("exitDoorClose", new Vector3(40, 0, 6), Vector3.one, true).AddComponent<cinemaExitExitDoorClose>();
		// The exit ticket records scene 7; the milk ticket then shows no advice and adds nothing
		// to loaded.
		Use(F("ticketExit"));
		Run(1.6f);
		Use(F("ticketMilk"), "");
		Assert.Equal(new object[] { 7 }, SceneManager.loaded);
		// The door starts at −90 degrees about z, which gives a negative z component (about
		// −0.707); stepping into exitDoorClose at (40, 6) turns it until that component is zero or
		// more, with its sound playing.
		Assert.True(door.rotation.z < 0);
		Go(40, 6);
		Run(1);
		Assert.True(door.rotation.z >= 0 && door.GetComponent<AudioSource>().isPlaying);
	}

	// The film's '90s town: no money, shoe-shine, then the hat or the book.
	[Theory, InlineData("Bowler_Cap", "GENTLEMAN'S HAT"), InlineData("book", "USEFUL BOOK")]
	public void NinetiesNoMoneyShoesEarnItBuyingEndsTheFilm(string buy, string what) {
		// The theory runs twice, once buying the hat and once the book, with the same scene and
		// steps.
		GameObject town = Obj("movieLevel"), shoes = Obj("shoesMovie"), wayBack = Obj("wayBack", false);
		screen = Obj("screenCinema");
		Obj("mainLight");
		var hat = Thing("Bowler_Cap", 60, town).AddComponent<cinemaLevelHat>();
		(hat.cinemaCamera = With<Camera>("cinemaCamera")).gameObject.SetActive(false);
		hat.oldBackground = new AudioClip();
		(hat.tfw = new MovieTexture()).audioClip.length = 3;
		hat.movieLevel = town;
		hat.wallObject = wayBack;
		hat.lightHall = Obj("lightHall");
		var ad = Thing("menuAd", 62, town).AddComponent<cinemaLevelMenuAd>();
		ad.newAd = new Material();
		ad.ableShoes = shoes;
		shoes.transform.SetParent(town.transform);
		var box = With<cinemaLevelBox>("cleaningBox");
		box.transform.position = new Vector3(67, 0, 0);
		box.cleanedShoesArray = new List<string>();
		box.book = Thing("book", 70, town);
		box.book.AddComponent<cinemaLevelBook>().lightHall = hat.lightHall;
		box.book.SetActive(false);
		// Ten shoes under shoesMovie at x 66.0 to 67.8 in steps of 0.2, each with two materials;
		// shoesMovie is then switched off, and the shoes are cleaned only after the ad is changed.
		for (int i = 0; i < 10; i++) Thing("shoe" + i, 66 + i * 0.2f, shoes).GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
		shoes.SetActive(false);
		Use(hat.gameObject);
		Assert.Equal("retro text: It costs 50 bucks!\n", Seen);
		// 86 frames.
		Slow(21.5f);
		Use(ad.gameObject, "CHANGE");
		// Looks at a new rotateTriggerBox at x 64, then waits 5 s.
		Look(Thing("rotateTriggerBox", 64, town));
		Slow(5);
		// Enumerating shoes.transform visits the ten shoe children in turn.
		foreach (Transform shoe in shoes.transform) Use(shoe.gameObject);
		Assert.Equal("retro text: Now I have enough money.\n", Seen);
		Slow(3.1f);
		PauseAndBack();
		// The first use asks and the second, 4.5 s later, confirms; 20 s after that scene 6 is
		// recorded, mainLight is destroyed and the screen shows tfw through the cinema camera.
		Use(F(buy), "BUY " + what + "?");
		Slow(4.5f);
		Use(F(buy), "BUY " + what + "!");
		Slow(20);
		Assert.True(SceneManager.loaded.Contains(6) && F("mainLight") == null);
		Assert.True(hat.cinemaCamera.isActiveAndEnabled && screen.GetComponent<Renderer>().material.mainTexture == hat.tfw);
		// Three more seconds, the length given to tfw's audio clip, bring the way back, hide the
		// town, switch the camera off and set the music to oldBackground.
		Slow(3);
		Assert.True(wayBack.activeSelf && !town.activeSelf && !hat.cinemaCamera.isActiveAndEnabled && Music.clip == hat.oldBackground);
	}

	[Fact]
	public void PhoneRefusesWrongAndLongClearsOnHashCallsDate() {
		// The photo center sits at x 80 under the wall.
		GameObject photo = Thing("photoCenter", 80, wall);
		photo.AddComponent<cinemaLevelPhotoCenter>().adviceText = PlayerRig.main.adviceText;
		var phone = With<cinemaLevelPhone>("phoneCinema");
		phone.phone = "";
		TextMesh shown = phone.phoneText = With<TextMesh>("phoneText");
		// k is a char, so k * 0.3 uses its character code: '1' (49) lands at x 84.7, '9' (57) at
		// 87.1 and '#' (35) at 80.5. The '#' key's variable is "cage", each other key's its digit.
		foreach (char k in "123456789#") // no attributes, or armed keys press along
			Thing("key" + k, 70 + k * 0.3f, wall, false).AddComponent<cinemaLevelPhoneButtons>().variable = k == '#' ? "cage" : k.ToString();
		PauseAndBack();
		Look(photo);
		Assert.Equal("advice: E: PUT\n", Seen);
		// Eight digits show as "517 - 2369": the eighth is not shown and no call is made.
		foreach (char k in "51723698") Use(F("key" + k));
		Assert.True(shown.text == "517 - 2369" && !phone.called);
		Use(F("key#"), "CLEAR");
		Assert.Equal("", shown.text);
		// Seven digits start the call.
		foreach (char k in "5172368") Use(F("key" + k));
		Assert.Equal("Calling", shown.text);
		// 4 s, then 8 more.
		Slow(4.1f);
		Assert.Equal("retro text: *Romantic conversation*\n", Seen);
		Slow(8);
		Assert.Equal("retro text: I have to prepare for a date.\n", Seen);
	}

	// The milk exit door, the door behind, the milk.
	[Fact]
	public void MilkExitDoorShutsBehindMilkEndsTheGame() {
		GameObject door = Thing("doorMilkExit", 0);
		door.AddComponent<doorMilkExitOpen>();
		Transform wood = Obj("Door_Wood_Exit_Default").transform;
		wood.rotation = Quaternion.Euler(0, 0, -90);
		var shut = PlayerRig.Box("milkExitDoorClose", new Vector3(50, 0, 6), Vector3.one, true).AddComponent<cinemaMilkExitDoorClose>();
		shut.finalBackground = new AudioClip();
		var milk = Thing("milkExitEnding", 52).AddComponent<milkExitEndingCinema>();
		(milk.milkCamera = Obj("milkCamera", false)).AddComponent<Camera>();
		milk.roofDelete = Obj("roof");
		PauseAndBack();
		Use(door, "OPEN");
		Run(0.6f);
		// 0.6 s after opening, the door's local x has slid to −0.78 or less.
		Assert.True(door.transform.localPosition.x <= -0.78f);
		Go(50, 6);
		// In the zone at (50, 6) the wood door turns back to a z component of zero or more and the
		// music switches to finalBackground.
		Run(1);
		Assert.True(wood.rotation.z >= 0 && Music.clip == shut.finalBackground);
		Use(milk.gameObject, "TAKE");
		Assert.True(milk.milkCamera.activeSelf);
		Slow(1);
		Assert.Equal("black text: Finally my little wish came true.\n", Seen);
		Slow(8);
		Assert.Equal("black text: I think I'm happy.\n", Seen);
		// The ending is saved under "cave_root_milk".
		Assert.Equal("yes", PlayerPrefs.GetString("cave_root_milk"));
		Slow(14);
		Assert.Equal("credits: Achieving even the smallest goal makes you better.\n", Seen);
		Slow(68);
		Assert.Contains("black text: The End.\n", Seen);
		Slow(10);
		// After the credits, 68 s reach The End and 10 more leave build index 0 as the only scene
		// recorded.
		Assert.Equal(new object[] { 0 }, SceneManager.loaded);
	}
}
