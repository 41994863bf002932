/*
 * Drives the war level's scripts through small scenes built from bare GameObjects, then checks
 * what the player sees, hears and feels. The static helpers build the pieces each test needs:
 * ground, hill and flag collider, flag and progress bar, oil lever and radio, and inactive
 * prefabs. Each test then steps frames, presses inputs and asserts on shown text, playing sounds,
 * positions and the camera shake. Timings add up from the start of the scene, so changing one Run
 * or Wait moves every later check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WarTests : GameTest {
	/// <summary>
	/// Looked up again on each access; the tests read allow to tell whether a shake is running and
	/// max for how strong it is.
	/// </summary>
	static camShake Shake { get { return PlayerRig.camera.GetComponent<camShake>(); } }

	// The war level's ground (its battle sound) and the flag's collider, which bombs and explosions ask.
	static flagConquer Hill(int kills) {
		Ground();
		PlayerRig.Box("hillside", new Vector3(0, 2, 30), new Vector3(60, 6, 1));
		GameObject flag = PlayerRig.Box("flagOfWarCollider", new Vector3(0, 0.5f, 2), Vector3.one);
		flag.AddComponent<attributes>();
		var conquer = flag.AddComponent<flagConquer>();
		// Set before any frame runs. Nine is the threshold the flag tests rely on: Hill(9) lets
		// the flag be conquered and Hill(8) is refused.
		conquer.questEnemysKilled = kills;
		return conquer;
	}

	// The flag on its pole (lowered along its local x) and the progress bar beside it.
	static GameObject Flag() {
		// The bar starts empty.
		PlayerRig.Child("progressBar", PlayerRig.canvas).AddComponent<Image>().fillAmount = 0;
		var flag = new GameObject("flagChange");
		flag.AddComponent<MeshRenderer>();
		flag.transform.position = new Vector3(0, 4.1f, 6);
		// Rolled 90° about z, so the flag's local x lies along world y; the tests read its world
		// y, which starts at 4.1.
		flag.transform.rotation = Quaternion.Euler(0, 0, 90);
		return flag;
	}

	/// <summary>
	/// A thin 100 by 100 collider one unit below the origin; its AudioSource is the battle sound
	/// that the nuke test expects to stop.
	/// </summary>
	static void Ground() { Thing("TerrainWar", new Vector3(0, -1, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 0.2f, 100); }

	// The oil lever and the radio beside it, as the scene sets them.
	static micActive OilAndRadio() {
		Ground();
		PlayerRig.Box("leverOil", new Vector3(0, 0.5f, 1), new Vector3(0.3f, 0.3f, 0.3f)).AddComponent<AudioSource>();
		// The arm starts at 150° about z; the oil test expects about 95° once the lever is pulled.
		new GameObject("leverArmOil").transform.rotation = Quaternion.Euler(0, 0, 150);
		Thing("pumpsSound");
		Thing("pumpsSound2");
		Thing("morseRadio");
		var damage = new GameObject("damageCamImage");
		// The lever and the radio are given the same damageCamImage object.
		GameObject.Find("leverOil").AddComponent<leverOil>().damageCamImage = damage;
		var radio = PlayerRig.Box("micActive", new Vector3(0.8f, 0.5f, 0), new Vector3(0.3f, 0.3f, 0.3f)).AddComponent<micActive>();
		radio.damageCamImage = damage;
		radio.text = "Command, the hill is ours. Over.";
		// A plain object with no spawner; the tests only check whether the radio deactivates it.
		radio.bombArea = new GameObject("bombArea");
		return radio;
	}

	// Long waits for texts and timers run at ten frames a second.
	static void Wait(float seconds) { PlayerLoop.Run(seconds, 0.1f); }

	// A thing of the level with a sound source.
	static GameObject Thing(string name, Vector3 at = default, GameObject parent = null) {
		// With a parent, the object is made under it through the rig; without one, it sits at the
		// scene root.
		var g = parent == null ? new GameObject(name) : PlayerRig.Child(name, parent);
		g.transform.position = at;
		g.AddComponent<AudioSource>();
		return g;
	}

	// A prefab: kept out of the scene (under an inactive holder) until a script instantiates it.
	static GameObject Prefab(string name) {
		var holder = new GameObject("prefabs");
		// Children of an inactive holder run no scripts and play no sounds, while a clone made
		// from them by Instantiate is active.
		holder.SetActive(false);
		return Thing(name, default, holder);
	}

	// Runs frames until the bomb area drops a new bomb (its first frame run), within 7 s.
	static GameObject NextBomb(Transform area) {
		// Snapshot of the current children, so a bomb that is already there is not taken for the
		// new one. The 420 frames are the 7 s of the comment above at 60 frames a second.
		var before = new List<Transform>(area.Cast<Transform>());
		for (int frame = 0; frame < 420; frame++) {
			PlayerLoop.Frame();
			Transform bomb = area.Cast<Transform>().FirstOrDefault(c => c.name == "bomb(Clone)" && !before.Contains(c));
			// One more frame, so the bomb's first update has run before the caller asserts on its
			// sound.
			if (bomb != null) { PlayerLoop.Frame(); return bomb.gameObject; }
		}
		return null;
	}

	[Fact]
	public void ArrivalPlaneFliesOverAndBombsShakeTheCamera() {
		Hill(0);
		GameObject plane = Thing("planeWelcomesPlayer", new Vector3(0, 30, 0));
		plane.transform.rotation = Quaternion.Euler(-90, 0, 0);
		plane.AddComponent<PlaneWW2>();
		PlayerRig.Box("welcomeCollider", new Vector3(-5, 0, 3), new Vector3(4, 3, 1), true).AddComponent<welcomeTrigger>();
		GameObject bomb = Prefab("bomb");
		bomb.AddComponent<ParticleSystem>();
		bomb.AddComponent<explosion>();
		var area = new GameObject("bombArea").AddComponent<spawnBombArea>();
		area.transform.position = new Vector3(3, 0, 3);
		area.bomb = bomb;
		area.soundBomb = Prefab("bombWhistle");
		PlayerRig.StandAndLook(new Vector3(-5, 0, 0), GameObject.Find("hillside"));

		// After 3.6 s the player walks forward for 0.6 s from (-5, 0, 0) toward the hill, crossing
		// the welcome trigger at z = 3.
		Run(3.6f);
		Input.Press("Vertical");
		Run(0.6f);
		Input.Release("Vertical");
		// The plane's sound must be playing once the trigger is crossed; 4.5 s later the plane is
		// destroyed, which Unity's == reports as null.
		Assert.True(plane.GetComponent<AudioSource>().isPlaying);
		Run(4.5f);
		Assert.True(plane == null);

		GameObject spawned = NextBomb(area.transform);
		Assert.Same(area.transform, spawned.transform.parent);
		Assert.True(spawned.GetComponent<AudioSource>().isPlaying);
		// A falling bomb is expected to start a shake of strength 0.04.
		Assert.True(Shake.allow);
		Assert.Equal(0.04f, Shake.max);
		Run(3.4f);
		// The bomb must last more than 3.4 s after its first frames and be gone by 3.6 s.
		Assert.False(spawned == null);
		Run(0.2f);
		Assert.True(spawned == null);
	}

	[Theory]
	[InlineData(5, 0.08f)]
	[InlineData(10, 0.04f)]
	[InlineData(20, 0.01f)]
	[InlineData(25, 0)]
	public void ExplosionShakesTheCameraByDistance(float distance, float strength) {
		Hill(0);
		GameObject mine = Thing("mine", new Vector3(0, 0, distance));
		mine.AddComponent<ParticleSystem>();
		var blast = mine.AddComponent<explosion>();
		// preMade with a detonateRange of 30 makes the placed mine go off by itself; every
		// distance tested is inside that range.
		blast.preMade = true;
		blast.detonateRange = 30;
		Vector3 rest = PlayerRig.camera.transform.localPosition;

		Run(0.1f);
		Assert.True(blast.exploded);
		Assert.Equal(strength > 0, Shake.allow);
		Vector3 moved = PlayerRig.camera.transform.localPosition - rest;
		// The summed offset on the three axes must be nonzero while shaking and at most one
		// strength per axis. At distance 10, for example, it must lie between 1e-5 and 0.12.
		Assert.InRange(Mathf.Abs(moved.x) + Mathf.Abs(moved.y) + Mathf.Abs(moved.z), strength > 0 ? 1e-5f : 0, 3 * strength);
		Run(1.2f);
		// 1.3 s after the blast the shake has stopped.
		Assert.False(Shake.allow);
	}

	[Fact]
	public void MachineGunTakenOpensTheGateAndShootsByTag() {
		Hill(0);
		GameObject gate = Thing("chainGate", new Vector3(-3, 0, 5));
		GameObject gun = Prefab("MachineGun");
		gun.AddComponent<Animator>();
		GameObject fire = PlayerRig.Child("fireAndBullets", gun);
		fire.AddComponent<ParticleSystem>();
		var shooting = gun.AddComponent<MachineGun>();
		shooting.fireAndBullets = fire;
		shooting.affectStone = Prefab("stoneImpact");
		shooting.affectMetal = Prefab("metalImpact");
		GameObject take = PlayerRig.Box("machineGunOnBox", new Vector3(0, 0.5f, 1), new Vector3(0.6f, 0.3f, 0.6f));
		take.AddComponent<machineGunTake>().MachineGun = gun;
		GameObject rock = PlayerRig.Box("rock", new Vector3(10, 0, 0), new Vector3(1, 4, 4));
		rock.tag = "stone";
		PlayerRig.StandAndLook(Vector3.zero, take);

		Run(0.5f);
		Assert.Equal("advice: E: TAKE\n", PlayerRig.Seen());
		PauseAndBack();
		// From three units back the box is still in view but out of reach, so E does nothing.
		PlayerRig.StandAndLook(new Vector3(0, 0, -3), take); // stepped back, still looking at it
		Run(0.1f);
		Tap("Interact");
		Assert.Equal("", PlayerRig.Seen());
		Assert.Null(GameObject.Find("MachineGunPivot"));
		PlayerRig.StandAndLook(Vector3.zero, take);
		Run(0.1f);
		Tap("Interact");
		// Taking the gun creates MachineGunPivot under the camera, slides the gate to x = -15.5
		// with its sound and destroys the box.
		GameObject pivot = GameObject.Find("MachineGunPivot");
		Assert.Same(PlayerRig.camera.transform, pivot.transform.parent);
		Assert.Equal(-15.5f, gate.transform.localPosition.x);
		Assert.True(gate.GetComponent<AudioSource>().isPlaying);
		Assert.True(take == null);

		PlayerRig.StandAndLook(Vector3.zero, rock);
		Run(0.1f);
		Input.Press("mouse 0");
		Run(0.25f);
		Assert.True(pivot.GetComponent<Animator>().GetBool("Shoot"));
		// The pivot's first child is expected to be the firing particles.
		Assert.True(pivot.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Shake.allow);
		// Firing holds a lighter shake of 0.02.
		Assert.Equal(0.02f, Shake.max);
		GameObject impact = GameObject.Find("stoneImpact(Clone)");
		// The rock is centred at x = 10 and is 1 wide, so its near face and the hit point are at
		// 10 - 0.5 = 9.5. Only the stone impact appears, because the rock is tagged stone.
		Assert.Equal(9.5f, impact.transform.position.x, 3);
		Assert.True(impact.GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("metalImpact(Clone)"));

		Input.Release("mouse 0");
		Run(0.1f);
		Assert.False(pivot.GetComponent<Animator>().GetBool("Shoot"));
		// Releasing the button stops both the animation flag and the shake.
		Assert.False(Shake.allow);
	}

	[Fact]
	public void FlagConqueredWithNineKillsSavesAndDropsThePumps() {
		flagConquer conquer = Hill(9);
		GameObject flag = Flag();
		// Scene objects the conquest sequence is expected to use; of these, only the tank shot and
		// heart sounds are checked.
		new GameObject("turret_2_cam").transform.rotation = Quaternion.Euler(0, 0, 120);
		Thing("tankShotSound");
		Thing("stunSound");
		Thing("heartSound");
		PlayerRig.Child("MachineGunPivot", PlayerRig.camera);
		conquer.ourTexture = new Texture();
		conquer.damageCamImage = new GameObject("damageCamImage");
		conquer.damageCamImage.SetActive(false);
		conquer.pumps = new GameObject("pumps");
		GameObject pump = Thing("pump", new Vector3(5, 30, 5), conquer.pumps);
		pump.AddComponent<dropThePump>();
		PlayerRig.Child("oilSplash", pump).SetActive(false);
		// The pumps start inactive, with the pump 30 units up and its splash hidden.
		conquer.pumps.SetActive(false);
		PlayerRig.StandAndLook(Vector3.zero, conquer.gameObject);

		Wait(4);
		Assert.Equal("advice: HOLD E: CONQUER\n", PlayerRig.Seen());
		Input.Press("Interact");
		Wait(4);
		// After 4 s of holding E the flag has come down from 4.1 to about 2.5, which is roughly
		// 0.4 units a second.
		Assert.InRange(flag.transform.position.y, 2.4f, 2.6f);
		Wait(18.5f);
		Assert.Same(conquer.ourTexture, flag.GetComponent<Renderer>().material.mainTexture);
		// By 22.5 s the flag shows ourTexture and is back at 4.1 or higher, the conquest is saved
		// under med_root_war and the tank shot plays.
		Assert.True(flag.transform.position.y >= 4.1f);
		Assert.Equal("black text: My mission is not over yet.\n", PlayerRig.Seen());
		Assert.Equal("yes", PlayerPrefs.GetString("med_root_war"));
		Assert.True(GameObject.Find("tankShotSound").GetComponent<AudioSource>().isPlaying);
		Input.Release("Interact");

		Wait(4);
		// 4 s after letting go, the camera's gun is gone and the heart sound plays.
		Assert.Null(GameObject.Find("MachineGunPivot"));
		Assert.True(GameObject.Find("heartSound").GetComponent<AudioSource>().isPlaying);
		Wait(4.6f);
		// 4.6 s later the pump has dropped from 30 to the ground, plays its sound, shows its
		// splash and shakes the camera for less than a second.
		Assert.Equal(0, pump.transform.position.y);
		Assert.True(pump.GetComponent<AudioSource>().isPlaying);
		Assert.True(pump.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Shake.allow);
		Wait(1);
		Assert.False(Shake.allow);
	}

	[Fact]
	public void FlagRefusedUnderNineKillsBlocksEThenStopsWhenLetGo() {
		flagConquer conquer = Hill(8);
		Transform flag = Flag().transform;
		PlayerRig.StandAndLook(Vector3.zero, conquer.gameObject);

		Wait(4);
		Tap("Interact");
		Assert.Equal("black text: I need to clear the hill.\n", PlayerRig.Seen());
		// Raising the count to 9 is not enough while the refusal line is showing: holding E for 1
		// s still leaves the flag at 4.1.
		conquer.questEnemysKilled = 9;
		Run(0.5f);
		Input.Press("Interact");
		Run(1);
		Input.Release("Interact");
		Assert.Equal("black text: I need to clear the hill.\n", PlayerRig.Seen());
		Assert.Equal(4.1f, flag.position.y);

		// About 2.6 s after the refusal the advice returns and holding E works.
		Run(1.1f);
		Assert.Equal("advice: HOLD E: CONQUER\n", PlayerRig.Seen());
		Input.Press("Interact");
		Run(2);
		Input.Release("Interact");
		float y = flag.position.y;
		// Two seconds at about 0.4 a second takes the flag from 4.1 to near 3.3.
		Assert.InRange(y, 3.2f, 3.4f);
		Run(2);
		// After E is let go, the flag stays where it stopped and isChanging is false.
		Assert.Equal(y, flag.position.y);
		Assert.False(conquer.isChanging);
	}

	[Fact]
	public void OilLeverRadioAndNukeEndInAHerosDeath() {
		micActive radio = OilAndRadio();
		GameObject lever = GameObject.Find("leverOil");
		// The nuke starts 120 units up and inactive, with a Rigidbody so that it falls once the
		// radio activates it.
		radio.mini_nuke = Thing("mini_nuke", new Vector3(20, 120, 0));
		radio.mini_nuke.AddComponent<BoxCollider>();
		radio.mini_nuke.AddComponent<Rigidbody>();
		var nuke = radio.mini_nuke.AddComponent<nukeExplode>();
		radio.mini_nuke.SetActive(false);
		nuke.whiteScreenObj = PlayerRig.Child("whiteScreen", PlayerRig.canvas);
		nuke.whiteScreen = nuke.whiteScreenObj.AddComponent<Image>();
		nuke.whiteScreen.color = new Color(1, 1, 1, 0);
		nuke.whiteScreenObj.SetActive(false);
		nuke.redScreenObj = PlayerRig.Child("redScreen", PlayerRig.canvas);
		nuke.crosshair = PlayerRig.main.crosshair;
		var medRoom = new GameObject("medRoom");
		medRoom.transform.position = new Vector3(40, 0, 40);
		GameObject bed = PlayerRig.Child("medRoomSpawn", medRoom);
		bed.AddComponent<bedRespawn>();
		bed.SetActive(false);
		new GameObject("disable");
		new GameObject("NukeBomb").AddComponent<ParticleSystem>().gameObject.AddComponent<Nuke>();
		Thing("nukeExplodeSound");
		GameObject heart = Thing("heartSound");
		// The heart sound is already playing; the test later expects its volume to be lowered but
		// not silent.
		heart.AddComponent<muteSound>();
		heart.GetComponent<AudioSource>().Play();
		PlayerRig.StandAndLook(Vector3.zero, lever);

		Wait(4);
		Assert.Equal("advice: E: EXTRACT OIL\n", PlayerRig.Seen());
		PauseAndBack();
		Tap("Interact");
		Wait(1);
		// The lever arm turns from 150° to about 95° within a second, and the pumps start.
		Assert.Equal(95, GameObject.Find("leverArmOil").transform.eulerAngles.z, 2);
		Assert.True(GameObject.Find("pumpsSound").GetComponent<AudioSource>().isPlaying);
		Wait(11.5f);
		// The lines then follow each other at the timings checked below, ending with the morse
		// radio.
		Assert.Equal("black text: We were wrong...\nThere is no oil.\n", PlayerRig.Seen());
		Wait(5);
		Assert.Equal("black text: All these deaths were meaningless.\n", PlayerRig.Seen());
		Wait(5.5f);
		Assert.Equal("black text: I must report to the command.\n", PlayerRig.Seen());
		Wait(4);
		Assert.True(GameObject.Find("morseRadio").GetComponent<AudioSource>().isPlaying);

		PlayerRig.StandAndLook(Vector3.zero, radio.gameObject);
		Wait(0.1f);
		Assert.Equal("advice: E: USE\n", PlayerRig.Seen());
		Tap("Interact");
		// Using the radio shows its text at once and turns the bomb area off.
		Assert.Equal("black text: Command, the hill is ours. Over.\n", PlayerRig.Seen());
		Assert.False(radio.bombArea.activeSelf);
		Wait(9.5f);
		Assert.Equal("black text: They don't need these lands anymore.\n", PlayerRig.Seen());
		Wait(8);
		Assert.Equal("black text: They don't need us anymore.\n", PlayerRig.Seen());
		Wait(8);
		// The nuke appears 16 s after the last line; within 5 s it has set off the NukeBomb
		// particles and the white screen.
		Assert.True(radio.mini_nuke.activeSelf);
		Run(5);
		Assert.True(GameObject.Find("NukeBomb").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(nuke.whiteScreenObj.activeSelf);
		Wait(2);
		Assert.True(nuke.whiteScreen.color.a > 0.5f);
		// The white screen is more than half opaque and the battle sound has stopped.
		Assert.False(GameObject.Find("TerrainWar").GetComponent<AudioSource>().isPlaying);
		Wait(36);
		Assert.Equal("black text: Hero's death\n", PlayerRig.Seen());
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		// The heart sound's volume must lie between 0.5 and 0.99.
		Assert.InRange(heart.GetComponent<AudioSource>().volume, 0.5f, 0.99f);
		Wait(10.5f);
		Assert.Equal(medRoom.transform.position, PlayerRig.player.transform.position); // moved into the med room
		Wait(22);
		Assert.True(PlayerRig.main.crosshair.enabled && PlayerRig.player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled); // the wake-up gives control back
	}

	[Fact]
	public void RadioIsDeadUntilTheOilLever() {
		// Without the lever being pulled, E on the radio shows nothing and the bomb area stays
		// active.
		micActive radio = OilAndRadio();
		PlayerRig.StandAndLook(Vector3.zero, radio.gameObject);

		Run(3.6f);
		Tap("Interact");
		Run(1);
		Assert.Equal("", PlayerRig.Seen());
		Assert.True(radio.bombArea.activeSelf);
	}
}
