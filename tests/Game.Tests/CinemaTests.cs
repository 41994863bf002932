using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Cinema jobs K1–K6: the hall, the '90s film level, the ticket desk and the milk exit.
public class CinemaTests : GameTest {
	readonly GameObject wall;
	GameObject screen, ryas, movieLevel, chairCam, door2, hall;
	cinemaStart projector;

	public CinemaTests() {
		wall = PlayerRig.Box("wall", new Vector3(0, 0, 200), new Vector3(1000, 1000, 1), false, new GameObject("walls"));
		PlayerRig.StandAndLook(Vector3.zero, wall);
		Slow(4); // past the opening's black text
		PlayerLoop.errors.Clear(); // saveSystem's first-run speedSlider lookup (Core's)
	}

	static string Seen { get { return PlayerRig.Seen(); } }
	static AudioSource Music { get { return PlayerRig.main.bgMusic; } }
	static void Slow(float s) { PlayerLoop.Run(s, 0.25f); }

	// A thing the player uses (attributes, as the scene's interactive things have), at (x, 0, 0).
	static GameObject Thing(string name, float x, GameObject parent = null) {
		GameObject g = PlayerRig.Box(name, new Vector3(x, 0, 0), Vector3.one * 0.1f, false, parent);
		g.AddComponent<attributes>();
		return g;
	}
	static GameObject Obj(string name, bool active = true) {
		var g = new GameObject(name);
		g.SetActive(active);
		return g;
	}
	static T With<T>(string name) where T : Component { return Obj(name).AddComponent<T>(); }

	// Stands half a metre in front of a thing and looks at it; Use also presses E.
	static void Look(GameObject g) {
		PlayerRig.StandAndLook(g.transform.position + new Vector3(0, -0.5f, -0.56f), g);
		PlayerLoop.Frame();
	}
	static void Use(GameObject g) { Look(g); Tap("Interact"); }

	// The hall: screen, projector with its two reels, the chair, the puzzle door and the gramophone.
	void Hall() {
		screen = Obj("screenCinema");
		screen.AddComponent<MeshRenderer>();
		screen.AddComponent<AudioSource>();
		With<AudioSource>("tableWithReels");
		ryas = Obj("projectorRyas", false);
		movieLevel = Obj("movieLevel", false);
		foreach (string film in new[] { "Godzilla", "TopHat" }) {
			var reel = Thing("collider" + film, film.Length, Obj("reel" + film)).AddComponent<cinemaReel>();
			reel.elevatorWall = Obj("elevatorWall", false);
			reel.movieLevel = movieLevel;
		}
		projector = Thing("colliderProjector", 12).AddComponent<cinemaStart>();
		projector.gameObject.AddComponent<AudioSource>();
		projector.activeObject = ryas;
		projector.movSeat = new MovieTexture();
		projector.reel1 = Obj("reel1");
		projector.reel2 = Obj("reel2");
		chairCam = Obj("cinemaCamera", false);
		chairCam.AddComponent<Camera>();
		chairCam.transform.SetParent(Obj("cameraChairCinema").transform);
		var puzzle = Thing("doorCinemaPuzzleEvent", 16);
		puzzle.AddComponent<cinemaDoorPuzzle>();
		With<AudioSource>("door1CinemaPuzzle");
		door2 = With<AudioSource>("door2CinemaPuzzle").gameObject;
		var gram = With<AudioSource>("Gramophone");
		gram.volume = 0.05f;
		var off = PlayerRig.Box("cinemaCollider", new Vector3(16, 0, 8), Vector3.one * 2, true).AddComponent<cinemaMusicOff>();
		hall = off.deleteObject1 = off.deleteObject2 = off.deleteObject3 = Obj("hall");
		Run(0.1f);
	}

	// K1: take a reel (E), put it in the projector (E: USE).
	void Project(string film) {
		Use(GameObject.Find("collider" + film));
		Assert.Equal(film, projector.collectedFilm);
		Look(projector.gameObject);
		Assert.Equal("advice: E: USE\n", Seen);
		Tap("Interact");
	}

	cinemaChair Chair() {
		var chair = Thing("chairCinema", 14).AddComponent<cinemaChair>();
		chair.cinemaCamera = chairCam.GetComponent<Camera>();
		chair.GodzillaMovie = new MovieTexture();
		chair.countDownIntro = new MovieTexture();
		chair.projectorRyas = ryas;
		chair.retroBgMusic = new AudioClip();
		chair.movieLevel = movieLevel;
		movieLevel.transform.position = new Vector3(0, -40, 60);
		Run(0.1f);
		Use(chair.gameObject);
		return chair;
	}

	[Fact]
	public void ProjectorTakesAReelAndPlaysIt() {
		Hall();
		Look(GameObject.Find("colliderGodzilla"));
		Assert.Equal("advice: E: REALLY BAD AND USELESS \"GODZILLA VS KING-KONG\" MOVIE\n", Seen);
		Project("Godzilla");
		Assert.Null(GameObject.Find("reelGodzilla"));
		Assert.True(GameObject.Find("elevatorWall").activeSelf);
		Assert.Contains(3, SceneManager.unloaded);
		Assert.Equal("Godzilla", projector.placedMovie);
		Assert.True(ryas.activeSelf && projector.movSeat.isPlaying && projector.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-36.4f, projector.reel1.transform.position.y);
		Assert.Equal(Color.white, screen.GetComponent<Renderer>().material.color);
		Look(GameObject.Find("colliderTopHat"));
		Assert.Equal("", Seen);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void SeatForGodzillaThenStandAndTheFilmOpensThePuzzleDoor() {
		Hall();
		Project("Godzilla");
		cinemaChair chair = Chair();
		Assert.True(chairCam.activeSelf && chair.GodzillaMovie.isPlaying && screen.GetComponent<AudioSource>().isPlaying);
		Assert.Same(chair.GodzillaMovie, screen.GetComponent<Renderer>().material.mainTexture);
		Assert.True(Music.mute);
		Run(0.6f);
		Assert.Equal("advice: E: STAND UP\n", Seen);
		Tap("Interact");
		Assert.False(chairCam.activeSelf || Music.mute);
		Slow(66);
		Assert.True(projector.GetComponent<AudioSource>().mute);
		Assert.False(ryas.activeSelf);
		Assert.InRange(door2.transform.eulerAngles.y, 80, 100);
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void TopHatCountdownTakesThePlayerIntoTheFilm() {
		Hall();
		Project("TopHat");
		Assert.True(movieLevel.activeSelf);
		movieLevel.SetActive(false);
		cinemaChair chair = Chair();
		Assert.Same(chair.countDownIntro, screen.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(0, screen.GetComponent<AudioSource>().volume);
		Slow(12.1f);
		Assert.True(movieLevel.activeSelf);
		Assert.False(chairCam.activeSelf);
		Assert.Equal(movieLevel.transform.position, PlayerRig.player.transform.position);
		Assert.True(Music.clip == chair.retroBgMusic && Music.isPlaying && !Music.mute);
	}

	// K3: the tie and helmet on two holders, each with an empty hook to hang one back.
	void Holders() {
		var all = new List<GameObject>();
		foreach (string n in new[] { "Holder1", "Holder2" }) {
			GameObject holder = Obj(n);
			foreach (string w in new[] { "_tie", "_helmet" }) all.Add(Thing(n + w, all.Count + 20, holder));
		}
		all[1].SetActive(false);
		all[2].SetActive(false);
		for (int i = 0; i < 6; i++) {
			dynamic s = i < 4 ? (object)all[i].AddComponent<takeCinemaPuzzle>() : Thing("showerHolder" + (i - 3), i + 20).AddComponent<takeEmptyCinemaPuzzle>();
			s.Holder1_tie = all[0];
			s.Holder1_helmet = all[1];
			s.Holder2_tie = all[2];
			s.Holder2_helmet = all[3];
			if (i < 4) continue;
			s.Holder1 = i == 4;
			s.adviceText = PlayerRig.main.adviceText;
			s.gameObject.AddComponent<AudioSource>();
		}
		Run(0.1f);
	}

	[Fact]
	public void TieSwappedForHelmetOpensThePuzzleDoorAndTheHallGoesQuiet() {
		Hall();
		Holders();
		Use(GameObject.Find("Holder2_helmet"));
		Use(GameObject.Find("Holder1_tie"));
		Assert.NotNull(GameObject.Find("Holder1_helmet"));
		Assert.Null(GameObject.Find("Holder1_tie"));
		Look(GameObject.Find("doorCinemaPuzzleEvent"));
		Assert.Equal("advice: E: OPEN\n", Seen);
		Tap("Interact");
		Run(1.2f);
		Assert.InRange(door2.transform.eulerAngles.y, 80, 82);
		PlayerRig.player.transform.position = new Vector3(16, 0, 8);
		Run(2);
		Assert.Equal(0, door2.transform.eulerAngles.y);
		Assert.True(door2.GetComponent<AudioSource>().isPlaying);
		Run(0.5f);
		Assert.True(GameObject.Find("Gramophone").GetComponent<AudioSource>().volume <= 0);
		Assert.False(hall.activeSelf);
	}

	[Fact]
	public void HelmetKeepsThePuzzleDoorShutUntilHungBackAndTheTieTaken() {
		Hall();
		Holders();
		var door = GameObject.Find("doorCinemaPuzzleEvent").GetComponent<cinemaDoorPuzzle>();
		Use(GameObject.Find("Holder2_helmet"));
		Assert.Equal("helmet", door.playerWear);
		Use(door.gameObject);
		Run(1);
		Assert.Equal("", Seen);
		Assert.Equal(0, door2.transform.eulerAngles.y);
		Look(GameObject.Find("showerHolder2"));
		Assert.Equal("advice: E: PUT\n", Seen);
		Tap("Interact");
		Assert.Equal("", door.playerWear);
		Assert.NotNull(GameObject.Find("Holder2_helmet"));
		Use(GameObject.Find("Holder1_tie"));
		Assert.Null(GameObject.Find("Holder1_helmet"));
		Use(door.gameObject);
		Run(1.2f);
		Assert.True(door.opened);
		Assert.InRange(door2.transform.eulerAngles.y, 80, 82);
	}

	// K4: the ticket man, the tickets in their zone, the door behind the desk, the blinking lamp.
	monologTextScript Desk() {
		var man = Thing("ticketMan", 30).AddComponent<monologTextScript>();
		man.gameObject.AddComponent<AudioSource>();
		man.violinSounds = new AudioClip[7];
		man.endViolin = new AudioClip();
		With<AudioSource>("Gramophone");
		With<TextMesh>("monologText").gameObject.AddComponent<Animator>();
		GameObject zone = PlayerRig.Box("ticketCollider", new Vector3(30, -0.6f, -0.56f), new Vector3(2.4f, 1, 1.2f), true);
		zone.AddComponent<ticketCollider>();
		With<doorScript>("doorTicket").gameObject.AddComponent<Animator>();
		foreach (string t in new[] { "ticketMilk", "ticketExit" }) {
			var ticket = Thing(t, t == "ticketMilk" ? 29.4f : 30.6f).AddComponent<takeTicket>();
			ticket.isMilkTicket = t == "ticketMilk";
			ticket.ableBuy = true;
			ticket.defaultSign = With<MeshRenderer>("sign").gameObject;
			ticket.milkTexture = new Texture();
			ticket.exitTexture = new Texture();
			ticket.ticketCollider = zone;
			ticket.gameObject.AddComponent<Animator>();
			ticket.gameObject.AddComponent<AudioSource>();
			With<MeshRenderer>("mesh").transform.SetParent(ticket.transform);
		}
		Run(0.1f);
		return man;
	}

	static string Anim(string name) { return GameObject.Find(name).GetComponent<Animator>().state; }

	[Fact]
	public void TicketManTalksWhileWatchedThenTheMilkTicketOpensTheDoor() {
		monologTextScript man = Desk();
		Material lamp = With<MeshRenderer>("ticketLamp").material;
		GameObject.Find("ticketLamp").AddComponent<ticketLamp>();
		Run(0.5f);
		Assert.Equal(Color.black, lamp.GetColor("_EmissionColor"));
		Run(1);
		Assert.Equal(new Color(1, 0.5f, 0, 1), lamp.GetColor("_EmissionColor"));
		Look(man.gameObject);
		Run(3);
		var words = GameObject.Find("monologText").GetComponent<TextMesh>();
		Assert.Equal("Greetings, dear visitor!", words.text);
		PlayerRig.StandAndLook(new Vector3(30, -0.5f, -0.56f), wall);
		Slow(10);
		Assert.Equal("Greetings, dear visitor!", words.text);
		Look(man.gameObject);
		Slow(36);
		Assert.Equal("So what would you choose?\nDream or opportunity?", words.text);
		Assert.Same(man.endViolin, man.GetComponent<AudioSource>().clip);
		Assert.Equal("ticketShow", Anim("ticketMilk"));
		PlayerRig.player.transform.position = new Vector3(30, -0.5f, -3);
		Run(0.1f);
		Assert.Equal("ticketShow2Reverse", Anim("ticketExit"));
		Look(man.gameObject);
		Assert.Equal("ticketShow2", Anim("ticketExit"));
		Use(GameObject.Find("ticketMilk"));
		Assert.Equal(new object[] { 8 }, SceneManager.loaded);
		Assert.Null(GameObject.Find("ticketCollider"));
		Run(1.6f);
		Assert.Equal("openAnimation", Anim("doorTicket"));
		Assert.False(GameObject.Find("Gramophone").GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("ticketMilk"));
		Assert.Empty(PlayerLoop.errors);
	}

	[Fact]
	public void ExitTicketLoadsSevenRefusesTheMilkAndTheExitDoorShutsBehind() {
		Desk();
		Transform door = With<AudioSource>("Door_Wood_Exit_Default").transform;
		door.rotation = Quaternion.Euler(0, 0, -90);
		PlayerRig.Box("exitDoorClose", new Vector3(40, 0, 6), Vector3.one, true).AddComponent<cinemaExitExitDoorClose>();
		Use(GameObject.Find("ticketExit"));
		Assert.Equal(new object[] { 7 }, SceneManager.loaded);
		Assert.Equal("ticketShowReverse", Anim("ticketMilk"));
		Run(1.6f);
		Assert.Equal("openAnimation", Anim("doorTicket"));
		Look(GameObject.Find("ticketMilk"));
		Assert.Equal("", Seen);
		Tap("Interact");
		Assert.Equal(new object[] { 7 }, SceneManager.loaded);
		Run(1);
		Assert.True(door.rotation.z < 0);
		PlayerRig.player.transform.position = new Vector3(40, 0, 6);
		Run(1);
		Assert.True(door.rotation.z >= 0 && door.rotation.z < 0.05f);
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
	}

	// K5: in the film's '90s town, from the hat shop's "no money" through the shoe-shine to buying.
	[Theory, InlineData("Bowler_Cap", "GENTLEMAN'S HAT"), InlineData("book", "USEFUL BOOK")]
	public void NinetiesNoMoneyThenShoesEarnItThenBuyingEndsTheFilm(string buy, string what) {
		GameObject town = Obj("movieLevel"), shoes = Obj("shoesMovie"), wayBack = Obj("wayBack", false);
		screen = Obj("screenCinema");
		screen.AddComponent<MeshRenderer>();
		screen.AddComponent<AudioSource>();
		var hat = Thing("Bowler_Cap", 60, town).AddComponent<cinemaLevelHat>();
		hat.cinemaCamera = With<Camera>("cinemaCamera");
		hat.cinemaCamera.gameObject.SetActive(false);
		hat.oldBackground = new AudioClip();
		(hat.tfw = new MovieTexture()).audioClip.length = 3;
		hat.movieLevel = town;
		hat.wallObject = wayBack;
		hat.lightHall = Obj("lightHall");
		Obj("mainLight");
		var ad = Thing("menuAd", 62, town).AddComponent<cinemaLevelMenuAd>();
		ad.gameObject.AddComponent<MeshRenderer>();
		ad.newAd = new Material();
		ad.ableShoes = shoes;
		shoes.transform.SetParent(town.transform);
		var box = With<cinemaLevelBox>("cleaningBox");
		box.transform.position = new Vector3(67, 0, 0);
		box.cleanedShoesArray = new List<string>();
		box.book = Thing("book", 70, town);
		box.book.AddComponent<cinemaLevelBook>().lightHall = hat.lightHall;
		box.book.SetActive(false);
		for (int i = 0; i < 10; i++) Thing("shoe" + i, 66 + i * 0.2f, shoes).AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		shoes.SetActive(false);
		Run(0.1f);
		Use(hat.gameObject);
		Assert.Equal("retro text: It costs 50 bucks!\n", Seen);
		Slow(21.5f);
		Look(ad.gameObject);
		Assert.Equal("advice: E: CHANGE\n", Seen);
		Tap("Interact");
		Assert.Same(ad.newAd, ad.GetComponent<Renderer>().material);
		Look(Thing("rotateTriggerBox", 64, town));
		Slow(5);
		foreach (Transform shoe in shoes.transform) Use(shoe.gameObject);
		Assert.Equal("retro text: Now I have enough money.\n", Seen);
		Slow(3.1f);
		Assert.True(hat.money && box.book.activeSelf);
		GameObject thing = GameObject.Find(buy);
		Look(thing);
		Assert.Equal("advice: E: BUY " + what + "?\n", Seen);
		Tap("Interact");
		Slow(4.5f);
		Assert.Equal("advice: E: BUY " + what + "!\n", Seen);
		Tap("Interact");
		Slow(20);
		Assert.Equal(new object[] { 6 }, SceneManager.loaded);
		Assert.Null(GameObject.Find("mainLight") ?? GameObject.Find("lightHall"));
		Assert.True(hat.cinemaCamera.isActiveAndEnabled && hat.tfw.isPlaying);
		Assert.Same(hat.tfw, screen.GetComponent<Renderer>().material.mainTexture);
		Slow(3);
		Assert.False(hat.cinemaCamera.isActiveAndEnabled || town.activeSelf);
		Assert.True(wayBack.activeSelf && Music.clip == hat.oldBackground && Music.isPlaying);
	}

	[Fact]
	public void PhoneRefusesWrongAndLongNumbersClearsOnHashThenCallsTheDate() {
		var photo = Thing("photoCenter", 80, wall).AddComponent<cinemaLevelPhotoCenter>();
		photo.adviceText = PlayerRig.main.adviceText;
		var phone = With<cinemaLevelPhone>("phoneCinema");
		phone.phone = "";
		TextMesh shown = phone.phoneText = With<TextMesh>("phoneText");
		var keys = new Dictionary<char, GameObject>();
		foreach (char k in "123456789#") {
			// no attributes: a key still armed would press along with the one looked at
			keys[k] = PlayerRig.Box("key" + k, new Vector3(82 + keys.Count * 0.3f, 0, 0), Vector3.one * 0.1f, false, wall);
			keys[k].AddComponent<cinemaLevelPhoneButtons>().variable = k == '#' ? "cage" : k.ToString();
		}
		Run(0.1f);
		Look(photo.gameObject);
		Assert.Equal("advice: E: PUT\n", Seen);
		foreach (char k in "51723698") Use(keys[k]);
		Assert.Equal("517 - 2369", shown.text);
		Assert.False(phone.called);
		Look(keys['#']);
		Assert.Equal("advice: E: CLEAR\n", Seen);
		Tap("Interact");
		Assert.Equal("", shown.text);
		foreach (char k in "5172368") Use(keys[k]);
		Assert.Equal("Calling", shown.text);
		Slow(4.1f);
		Assert.Equal("retro text: *Romantic conversation*\n", Seen);
		Slow(8);
		Assert.Equal("retro text: I have to prepare for a date.\n", Seen);
		Assert.Equal(new Vector3(-10.67f, -38.73f, 66.3f), PlayerRig.player.transform.position);
	}

	// K6: the milk exit door, the door that shuts behind, the milk at the end.
	[Fact]
	public void MilkExitDoorShutsBehindAndTheMilkEndsTheGame() {
		Obj("frame").transform.position = new Vector3(50, 0, 0);
		var door = Thing("doorMilkExit", 50, GameObject.Find("frame"));
		door.AddComponent<AudioSource>();
		door.AddComponent<doorMilkExitOpen>();
		Transform wood = With<AudioSource>("Door_Wood_Exit_Default").transform;
		wood.rotation = Quaternion.Euler(0, 0, -90);
		var shut = PlayerRig.Box("milkExitDoorClose", new Vector3(50, 0, 6), Vector3.one, true).AddComponent<cinemaMilkExitDoorClose>();
		shut.finalBackground = new AudioClip();
		var milk = Thing("milkExitEnding", 52).AddComponent<milkExitEndingCinema>();
		milk.gameObject.AddComponent<MeshRenderer>();
		milk.gameObject.AddComponent<AudioSource>();
		(milk.milkCamera = Obj("milkCamera", false)).AddComponent<Camera>();
		milk.roofDelete = Obj("roof");
		Run(0.1f);
		Look(door);
		Assert.Equal("advice: E: OPEN\n", Seen);
		Tap("Interact");
		Run(0.6f);
		Assert.True(door.transform.localPosition.x <= -0.78f && door.GetComponent<AudioSource>().isPlaying);
		PlayerRig.player.transform.position = new Vector3(50, 0, 6);
		Run(1);
		Assert.True(wood.rotation.z >= 0 && wood.GetComponent<AudioSource>().isPlaying);
		Assert.True(Music.clip == shut.finalBackground && Music.volume == 0.4f);
		Look(milk.gameObject);
		Assert.Equal("advice: E: TAKE\n", Seen);
		Tap("Interact");
		Assert.True(milk.milkCamera.activeSelf && !PlayerRig.main.crosshair.gameObject.activeSelf && !milk.roofDelete.activeSelf);
		Slow(1);
		Assert.Equal("black text: Finally my little wish came true.\n", Seen);
		Slow(8);
		Assert.Equal("black text: I think I'm happy.\n", Seen);
		Assert.Equal("yes", PlayerPrefs.GetString("cave_root_milk"));
		Slow(14);
		Assert.Equal("credits: Achieving even the smallest goal makes you better.\n", Seen);
		Slow(68);
		Assert.Contains("black text: The End.\n", Seen);
		Assert.Empty(SceneManager.loaded);
		Slow(10);
		Assert.Equal(new object[] { 0 }, SceneManager.loaded);
	}
}
