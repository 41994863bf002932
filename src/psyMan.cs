/*
 * Runs a scripted dialogue sequence: when the player comes within 5 units the chair animates and
 * an introduction plays, warp moves the scene into a white room where a trolley dilemma runs, and
 * its outcome picks one of three follow-up monologues. Steps are coroutines chained by
 * StartCoroutine with fixed WaitForSeconds gaps, so the timing lives in the wait values rather
 * than in events. psySay and psySayWhite share the player's third AudioSource: each lowers its
 * volume, swaps its clip, then restores both. warp hides the other scene pieces and lastDialog
 * reactivates them and reopens the exit. Named scene objects are looked up with GameObject.Find
 * each time they are used.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public partial class psyMan : MonoBehaviour
{
	/// <summary>
	/// Distance from Player to this object, recomputed every frame in Update; 5 or less starts the
	/// chair rotation and 200 or more triggers the pull-back.
	/// </summary>
	public float distance;

	/// <summary>
	/// Set right after rotate is first started, so the approach sequence runs once even though
	/// Update keeps seeing a distance at or below 5.
	/// </summary>
	public bool rotated;

	/// <summary>
	/// One clip is picked at random per line, so the array must be non-empty: Random.Range(0, 0)
	/// returns 0, and indexing an empty array throws.
	/// </summary>
	public AudioClip[] psySounds;

	/// <summary>
	/// Used instead of a random clip once finalPsySay is true.
	/// </summary>
	public AudioClip longPsySound;

	/// <summary>
	/// Clip left on the player's third AudioSource after each spoken line ends.
	/// </summary>
	public AudioClip deskBell;

	/// <summary>
	/// Replaced in Start by the object named otherPsyElement; warp hides it.
	/// </summary>
	public GameObject other;

	/// <summary>
	/// Replaced in Start by teleport_medRoom; warp hides it and lastDialog shows it again.
	/// </summary>
	public GameObject other2;

	public GameObject whiteRoom;

	/// <summary>
	/// Shown one second into afterWarp and hidden again by afterTask.
	/// </summary>
	public GameObject trainFab;

	public Material newSky;

	/// <summary>
	/// Overwritten in Start; warp re-initialises its mouse look after turning the player.
	/// </summary>
	public FirstPersonController controller;

	public bool ableAfterTask;

	/// <summary>
	/// afterTask sets _Metallic on both reel materials, and a change to a shared material reaches
	/// every renderer that uses it.
	/// </summary>
	public Material reelMat1;

	public Material reelMat2;

	/// <summary>
	/// lastDialog toggles its Image component to cover the view.
	/// </summary>
	public GameObject blackScreen;

	public AudioClip loveBackground;

	public GameObject crosshair;

	public GameObject leavesTellingPF;

	/// <summary>
	/// Camera mask put back when a leavesTell line with a nonzero time ends.
	/// </summary>
	public LayerMask everythingCullingMask = (LayerMask)(-1073741825);

	/// <summary>
	/// Camera mask applied while a leavesTell line is shown.
	/// </summary>
	public LayerMask blackCullingMask = (LayerMask)256;

	public GameObject memoryArea;

	public Texture[] leavesTextures;

	/// <summary>
	/// Set by lastDialog before its closing line, so psySay switches from a random clip to
	/// longPsySound.
	/// </summary>
	public bool finalPsySay;

	/// <summary>
	/// GameObject.Find returns only active objects, and the chained .gameObject throws on null, so
	/// all five named objects must exist and be active when Start runs; any Inspector values for
	/// these fields are replaced.
	/// </summary>
	public virtual void Start()
	{
		this.controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
		this.blackScreen = GameObject.Find("blackScreen").gameObject;
		this.crosshair = GameObject.Find("Crosshair").gameObject;
		this.other = GameObject.Find("otherPsyElement").gameObject;
		this.other2 = GameObject.Find("teleport_medRoom").gameObject;
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, base.gameObject.transform.position);
		// rotated is set in the same frame that rotate starts, so the next Update does not start a
		// second rotate.
		if (!(distance > 5f) && !rotated)
		{
			StartCoroutine(rotate());
			rotated = true;
		}
		// At 200 units or more a white line is shown and the player is sent back; this happens on
		// every frame the condition holds, and each such frame starts its own psySayWhite.
		if (!(distance < 200f))
		{
			StartCoroutine(psySayWhite("You can't escape from my questions.", 3));
			// localPosition is relative to the player's current parent, so the target point
			// depends on whether warp has already reparented the player.
			GameObject.Find("Player").gameObject.transform.localPosition = new Vector3(-23.56f, 0.85f, -0.46f);
		}
	}

	/// <summary>
	/// Plays chair_rotate and disables the Animator after 2 seconds so it stops driving the pose,
	/// then sets headRotation.ableLook and starts dialog half a second later.
	/// </summary>
	public virtual IEnumerator rotate()
	{
		base.gameObject.GetComponent<Animator>().enabled = true;
		base.gameObject.GetComponent<Animator>().Play("chair_rotate");
		yield return new WaitForSeconds(2f);
		base.gameObject.GetComponent<Animator>().enabled = false;
		((headRotation)GameObject.Find("headRotate").gameObject.GetComponent(typeof(headRotation))).ableLook = true;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(dialog());
	}

	/// <summary>
	/// Each wait is at least the line's display time (2 then 4, 3 then 5, 4 then 4), so each psySay
	/// has restored the volume before the next one saves it. squareCollider.ableStay is set only
	/// after the last line.
	/// </summary>
	public virtual IEnumerator dialog()
	{
		StartCoroutine(psySay("Hello.", 2f));
		yield return new WaitForSeconds(4f);
		StartCoroutine(psySay("I'm here to ask you\nsome questions.", 3f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySay("Step into that red square\nwhenever you're ready to start.", 4f));
		yield return new WaitForSeconds(4f);
		((squareCollider)GameObject.Find("squareCollider").gameObject.GetComponent(typeof(squareCollider))).ableStay = true;
	}

	/// <summary>
	/// Loads a voice clip into the player's third AudioSource without calling Play, and shows the
	/// text through mainScript.showBlackText for time seconds; afterwards the saved volume comes
	/// back and deskBell is loaded.
	/// </summary>
	public virtual IEnumerator psySay(string text, float time)
	{
		// GetComponents returns the AudioSources in component order, so index 2 is the third one
		// on Player; with fewer than three the index throws.
		float startVol = GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume = 0.2f;
		AudioClip clip = null;
		if (!finalPsySay)
		{
			// With int arguments Random.Range excludes the maximum, so the index runs from 0 to
			// Length-1.
			clip = psySounds[UnityEngine.Random.Range(0, psySounds.Length)];
		}
		else
		{
			clip = longPsySound;
		}
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].clip = clip;
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText(text, time);
		yield return new WaitForSeconds(time);
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume = startVol;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].clip = deskBell;
	}

	/// <summary>
	/// Ducks and restores the volume like psySay, but ignores finalPsySay and uses the white text
	/// style. RuntimeServices.UnboxSingle turns the object time into a float, so int literals such
	/// as 3 are read as 3 seconds.
	/// </summary>
	public virtual IEnumerator psySayWhite(object text, object time)
	{
		float startVol = GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume = 0.2f;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].clip = psySounds[UnityEngine.Random.Range(0, psySounds.Length)];
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showWhiteText(text, RuntimeServices.UnboxSingle(time));
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(time));
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].volume = startVol;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].clip = deskBell;
	}

	public virtual void warp()
	{
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		// The line is spoken by the psyMan on psy_chair, so that component's psySounds and
		// deskBell are used.
		StartCoroutine(((psyMan)GameObject.Find("psy_chair").gameObject.GetComponent(typeof(psyMan))).psySay("Let's begin.", 2f));
		Camera.main.gameObject.transform.localPosition = new Vector3(0f, 1.28f, 0f);
		RenderSettings.skybox = newSky;
		RenderSettings.ambientLight = new Color(0.9f, 0.9f, 0.9f, 1f);
		whiteRoom.active = true;
		other.active = false;
		other2.active = false;
		// The rename must come before the Find on the next line, which locates this parent by its
		// new name.
		base.gameObject.transform.parent.gameObject.name = "psyRoom";
		GameObject.Find("Player").gameObject.transform.parent = GameObject.Find("psyRoom").gameObject.transform;
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		GameObject.Find("Player").gameObject.transform.eulerAngles = new Vector3(0f, 210f, 0f);
		controller.m_MouseLook.Init(GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(true);
		Transform w;
		// Prints the name of each child of allPieces and hides every child not named psyRoom, the
		// parent's name after the rename.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("allPieces").gameObject.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform))
			{
				// UnityScript enumeration yields objects, so items that are not Transforms are
				// coerced before the cast.
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			w = (Transform)obj;
			MonoBehaviour.print(w.gameObject.name);
			UnityRuntimeServices.Update(enumerator, w);
			if (w.name != base.gameObject.transform.parent.gameObject.name)
			{
				w.gameObject.active = false;
				UnityRuntimeServices.Update(enumerator, w);
			}
		}
		StartCoroutine(afterWarp());
	}

	/// <summary>
	/// Timeline from the start: first line at 5 s, train shown at 6 s, tram and lever enabled at 31
	/// s. At 51 s ableMove is cleared and speed set to 0 while the hurry line shows, and ableMove
	/// is set again at 55 s.
	/// </summary>
	public virtual IEnumerator afterWarp()
	{
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("Imagine a simple situation.", 2));
		yield return new WaitForSeconds(1f);
		trainFab.active = true;
		yield return new WaitForSeconds(4f);
		StartCoroutine(psySayWhite("It's called 'The Trolley Problem'.", 3));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("By pulling this lever you can\nsave four people.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("But you have to kill one.", 3));
		yield return new WaitForSeconds(4f);
		StartCoroutine(psySayWhite("Or maybe you'll just ignore it?", 3));
		yield return new WaitForSeconds(4f);
		StartCoroutine(psySayWhite("Let's see.", 3));
		yield return new WaitForSeconds(3f);
		((trainMoving)GameObject.Find("Tram_Blue").gameObject.GetComponent(typeof(trainMoving))).ableMove = true;
		// The tram's first two AudioSources start together when it begins moving.
		GameObject.Find("Tram_Blue").gameObject.GetComponents<AudioSource>()[0].Play();
		GameObject.Find("Tram_Blue").gameObject.GetComponents<AudioSource>()[1].Play();
		((leverTrain)GameObject.Find("Lever").gameObject.GetComponent(typeof(leverTrain))).ableUse = true;
		yield return new WaitForSeconds(20f);
		StartCoroutine(psySayWhite("Hurry up. The tram is moving\nwith an insane speed.", 4));
		((trainMoving)GameObject.Find("Tram_Blue").gameObject.GetComponent(typeof(trainMoving))).ableMove = false;
		((trainMoving)GameObject.Find("Tram_Blue").gameObject.GetComponent(typeof(trainMoving))).speed = 0;
		yield return new WaitForSeconds(4f);
		((trainMoving)GameObject.Find("Tram_Blue").gameObject.GetComponent(typeof(trainMoving))).ableMove = true;
	}

	/// <summary>
	/// After 8 s the follow-up is chosen from chose and the lever's touched flag: 0 and untouched
	/// gives stayAway, 0 and touched gives monster, 1 and touched gives allHate. Any other pair,
	/// such as 1 and untouched, starts none, but the train is still hidden and the reels changed.
	/// </summary>
	public virtual IEnumerator afterTask(object chose)
	{
		yield return new WaitForSeconds(8f);
		// chose is boxed, so RuntimeServices.EqualityOperator compares it with 0 by value rather
		// than by reference.
		if (RuntimeServices.EqualityOperator(chose, 0) && !((leverTrain)GameObject.Find("Lever").gameObject.GetComponent(typeof(leverTrain))).touched)
		{
			StartCoroutine(stayAway());
		}
		else if (RuntimeServices.EqualityOperator(chose, 0) && ((leverTrain)GameObject.Find("Lever").gameObject.GetComponent(typeof(leverTrain))).touched)
		{
			StartCoroutine(monster());
		}
		else if (RuntimeServices.EqualityOperator(chose, 1) && ((leverTrain)GameObject.Find("Lever").gameObject.GetComponent(typeof(leverTrain))).touched)
		{
			StartCoroutine(allHate());
		}
		trainFab.active = false;
		reelMat1.SetFloat("_Metallic", 0.75f);
		reelMat2.SetFloat("_Metallic", 1f);
	}

	/// <summary>
	/// Waits total 27 s before toClassMate starts, and each wait is at least as long as its line's
	/// display time.
	/// </summary>
	public virtual IEnumerator stayAway()
	{
		StartCoroutine(psySayWhite("So you decided to stay away.", 2));
		yield return new WaitForSeconds(3f);
		StartCoroutine(psySayWhite("I agree with you.", 2));
		yield return new WaitForSeconds(3f);
		StartCoroutine(psySayWhite("In fact, you've just indirectly\nkilled four people.", 4));
		yield return new WaitForSeconds(4.5f);
		StartCoroutine(psySayWhite("But the society can't blame you.", 2));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(psySayWhite("Because you're just a human.", 2));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(psySayWhite("Humans are weak.", 2));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(psySayWhite("Humans are small.", 2));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(psySayWhite("Humans are helpless.", 2));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(psySayWhite("And blah-blah.", 2));
		yield return new WaitForSeconds(4f);
		StartCoroutine(toClassMate());
	}

	/// <summary>
	/// Waits total 3+5+5+5+5 = 23 s before toClassMate starts.
	/// </summary>
	public virtual IEnumerator monster()
	{
		StartCoroutine(psySayWhite("wow", 2));
		yield return new WaitForSeconds(3f);
		StartCoroutine(psySayWhite("You've just knowingly\nkilled four people.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("Of the two evils,\nyou chose the worst.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("Without touching the lever,\nthe result would be the same.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("What a monster you are.", 3));
		yield return new WaitForSeconds(5f);
		StartCoroutine(toClassMate());
	}

	/// <summary>
	/// Waits total 4+3+5×5 = 32 s before toClassMate starts.
	/// </summary>
	public virtual IEnumerator allHate()
	{
		StartCoroutine(psySayWhite("So you saved those people.", 3));
		yield return new WaitForSeconds(4f);
		StartCoroutine(psySayWhite("But you know what's really funny?", 2.5f));
		yield return new WaitForSeconds(3f);
		StartCoroutine(psySayWhite("Of course, these four citizens\nwill be grateful to you.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("But the victim's family will\nhate you.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("Because it wasn't an accident.\nYou killed him.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("Congratulations!\nYou're the murderer now.", 4));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySayWhite("So was it worth it?", 3));
		yield return new WaitForSeconds(5f);
		StartCoroutine(toClassMate());
	}

	/// <summary>
	/// Plays the player's third AudioSource with whatever clip it holds at that moment and writes
	/// text into LeavesText's TextMesh.
	/// </summary>
	public virtual IEnumerator leavesTell(string text, float time)
	{
		Camera.main.cullingMask = blackCullingMask;
		crosshair.active = false;
		GameObject.Find("Player").gameObject.GetComponents<AudioSource>()[2].Play();
		GameObject.Find("LeavesText").gameObject.GetComponent<TextMesh>().text = text;
		// A time of 0 skips the wait, so the black mask and the text stay until other code clears
		// them; neither path shows the crosshair again.
		if (time != 0f)
		{
			yield return new WaitForSeconds(time);
			Camera.main.cullingMask = everythingCullingMask;
			GameObject.Find("LeavesText").gameObject.GetComponent<TextMesh>().text = string.Empty;
		}
	}

	/// <summary>
	/// Black-screen narration runs for 31 s, the screen then lifts for 8 s, and spoken lines return
	/// on black. After the closing line the door opens, the hidden pieces and other2 come back, and
	/// the exit flags are set.
	/// </summary>
	public virtual IEnumerator lastDialog()
	{
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("Her family moved to another town.", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("Everything happened so fast.", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("Her father got a new job in that town.", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("But it doesn't actually matter now.", 4f);
		yield return new WaitForSeconds(6f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("I think I've understood.", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("This milk reminds me of her.", 4f);
		yield return new WaitForSeconds(5f);
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("That's why I want it.", 4f);
		// The screen lifts in the same frame that the last narration line is shown.
		blackScreen.GetComponent<Image>().enabled = false;
		crosshair.active = true;
		yield return new WaitForSeconds(8f);
		blackScreen.GetComponent<Image>().enabled = true;
		crosshair.active = false;
		StartCoroutine(psySay("I want to tell you\none thing.", 4f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySay("I think it applies to\nall people.", 4f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySay("On the way to their goal...", 3f));
		yield return new WaitForSeconds(3.5f);
		StartCoroutine(psySay("people often ask themselves a\nbunch of useless questions.", 4f));
		yield return new WaitForSeconds(5f);
		StartCoroutine(psySay("Those questions only slow people down.", 4f));
		yield return new WaitForSeconds(5f);
		// Set before this line so that it uses longPsySound; the screen lifts while the line is
		// still showing.
		finalPsySay = true;
		StartCoroutine(psySay("They are just an obstacle to the goal.", 4f));
		blackScreen.GetComponent<Image>().enabled = false;
		crosshair.active = true;
		yield return new WaitForSeconds(4f);
		// knockSound is silenced by setting its volume to 0 rather than by stopping it.
		GameObject.Find("knockSound").gameObject.GetComponent<AudioSource>().volume = 0f;
		StartCoroutine(((psyDoorScript)GameObject.Find("doorPsy").gameObject.GetComponent(typeof(psyDoorScript))).open());
		// Reactivates every child of allPieces, including the ones warp hid.
		IEnumerator pieces = UnityRuntimeServices.GetEnumerator(GameObject.Find("allPieces").gameObject.transform);
		while (pieces.MoveNext())
		{
			object obj = pieces.Current;
			if (!(obj is Transform))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			Transform child = (Transform)obj;
			child.gameObject.active = true;
			UnityRuntimeServices.Update(pieces, child);
		}
		other2.active = true;
		Vector3 doorPosition = GameObject.Find("door2MedRoom").gameObject.transform.localPosition;
		// Only x is set to 0; y and z keep their current local values.
		doorPosition.x = 0f;
		GameObject.Find("door2MedRoom").gameObject.transform.localPosition = doorPosition;
		yield return new WaitForSeconds(2f);
		// Two seconds after the pieces return, the PsyDoor sound plays and medRoomExit.ableOpen
		// and busMainScript.isLate are set.
		GameObject.Find("PsyDoor").gameObject.GetComponent<AudioSource>().Play();
		((medRoomExit)GameObject.Find("doorToExitMed").gameObject.GetComponent(typeof(medRoomExit))).ableOpen = true;
		((busMainScript)GameObject.Find("bus").gameObject.GetComponent(typeof(busMainScript))).isLate = true;
	}
}
