/*
Нажимаем на стул, игрок садится, появляется 3д экран, запускается фильм.
Камера меняется с от 1 лица на другое.
игрок не двигается.
*/
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using System;

/// <summary>
/// Runs the chair's seat interaction each frame from the shared mainScript.target and the movie
/// placed at the projector, then drives the rest of the sequence with Invoke calls by method name.
/// </summary>
[Serializable]
public class cinemaChair : MonoBehaviour 
{
	public Text adviceText;
	//attributes
	public object target;
	/// <summary>
	/// Distance from the Player to this chair, recomputed every frame; 1.5 units is both the range
	/// that offers the seat and the range past which the prompt is hidden.
	/// </summary>
	public float distance;
	/// <summary>
	/// True while seated; while set, Update pins the Player to playerNearChair every frame.
	/// </summary>
	public bool inPlace;
	public bool ableSeat;
	/// <summary>
	/// Copied each frame from cinemaStart on colliderProjector; an empty string keeps the seat
	/// prompt from appearing, while "Godzilla" and "TopHat" choose which sequence runs.
	/// </summary>
	public object placedMovie;
	//cameras
	public Camera cinemaCamera;
	public Camera playerCamera;
	//projector
	public MovieTexture GodzillaMovie;
	public MovieTexture countDownIntro;
	/// <summary>
	/// Set on the first sit, so the Godzilla film and its 65-second endMovie timer start only once
	/// even if the player sits again.
	/// </summary>
	public bool movieStarted;
	public bool ableStand;
	/// <summary>
	/// Boxed Vector3 of the Player's position at the moment of sitting, cast back to Vector3 in
	/// Update.
	/// </summary>
	public object playerNearChair;
	public GameObject projectorRyas;
	public bool moveCam;
	//green level levels
	public AudioClip retroBgMusic;
	public GameObject movieLevel;

	public virtual void  Start () 
	{
		// moveCamera reschedules itself, so this single call starts a camera loop that repeats
		// every 0.08 seconds for the component's lifetime.
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		playerCamera = Camera.main;
		moveCamera();
	}

	public virtual void  Update () 
	{
		// Read every frame rather than cached, so the chair responds as soon as a movie is placed
		// in the projector.
		placedMovie = GameObject.Find("colliderProjector").gameObject.GetComponent<cinemaStart>().placedMovie;
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The seat prompt needs all four conditions: this chair is targeted by name, the player is
		// not seated, is within 1.5 units, and a movie is placed.
		if(object.Equals(target, gameObject.name) && !inPlace && distance <= 1.5f && !object.Equals(placedMovie, ""))
		{
			ableSeat = true;
			adviceText.text = "E: SEAT";
			adviceText.enabled = true;
		}else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1.5f && object.Equals(target, gameObject.name))
		{
			// Reached when nothing is targeted, the target has no attributes component, or this
			// chair is targeted from beyond 1.5 units; targeting another object that has
			// attributes leaves the prompt as it was.
			ableSeat = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact") && ableSeat && !inPlace)
		{
			cinemaCamera.gameObject.SetActive(true);
			// The Player's own AudioSource stays muted while seated and is unmuted on standing.
			GameObject.Find("Player").gameObject.GetComponent<AudioSource>().mute = true;
			inPlace = true;
			adviceText.enabled = false;
			playerNearChair = GameObject.Find("Player").gameObject.transform.position;
			// Only the Godzilla branch ever offers standing up; TopHat plays the intro, and
			// retroTeleport later clears inPlace instead.
			if(object.Equals(placedMovie, "Godzilla"))
			{
				if(!movieStarted)
				{
					movieStarted = true;
					GameObject.Find("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
					GameObject.Find("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
					playMovie();
					Invoke("endMovie", 65f);
				}
				// Standing is offered only after half a second, when makeAbleStand sets ableStand
				// and the stand-up prompt.
				Invoke("makeAbleStand", 0.5f);
			}else if(object.Equals(placedMovie, "TopHat"))
			gameMovieIntro();
		}
		// Overwriting the position every frame is what keeps the seated player from moving.
		if(inPlace)
		GameObject.Find("Player").gameObject.transform.position = (Vector3)playerNearChair;
		if(Input.GetButtonDown("Interact") && ableStand)
		{
			inPlace = false;
			ableStand = false;
			cinemaCamera.gameObject.SetActive(false);
			GameObject.Find("Player").gameObject.GetComponent<AudioSource>().mute = false;
		}
		// Forced back to true every frame, so moveCamera keeps stepping; a false written by
		// moveOutCamera lasts only until the next Update.
		moveCam = true;
	}
    /// <summary>
    /// Points the screen material and the screen's AudioSource at the Godzilla MovieTexture and its
    /// audio track, then starts both in the same call.
    /// </summary>
    public virtual void  playMovie () 
	{
		GameObject.Find("screenCinema").gameObject.GetComponent<Renderer>().material.mainTexture = GodzillaMovie;
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().clip = GodzillaMovie.audioClip;
		GodzillaMovie.Play();
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().Play();
	}

	public virtual void  gameMovieIntro () 
	{
		GameObject.Find("screenCinema").gameObject.GetComponent<Renderer>().material.mainTexture = countDownIntro;
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().clip = countDownIntro.audioClip;
		countDownIntro.Play();
		// Unlike playMovie, the intro's audio is started at volume 0, so it plays silently.
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().volume = 0;
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().Play();
		moveCam = true;
		// After 12 seconds retroTeleport moves the player into the movie level.
		this.Invoke("retroTeleport", 12F);
	}

	/// <summary>
	/// Ends the seat, shows movieLevel, moves the Player to its position and switches background
	/// music to retroBgMusic at volume 0.2 through mainScript.
	/// </summary>
	public virtual void  retroTeleport () 
	{
		inPlace = false;
		cinemaCamera.gameObject.SetActive(false);
		movieLevel.active = true;
		GameObject.Find("Player").gameObject.transform.position = movieLevel.transform.position;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(retroBgMusic, 0.2f);
	}

	public virtual void  makeAbleStand () 
	{
		adviceText.text = "E: STAND UP";
		adviceText.enabled = true;
		ableStand = true;
	}

	/// <summary>
	/// Runs 65 seconds after the Godzilla film starts: mutes the projector, hides projectorRyas and
	/// movieLevel, and sets openDoor and strictNo on cinemaDoorPuzzle so its doors swing open and
	/// stay open.
	/// </summary>
	public virtual void  endMovie () 
	{
		GameObject.Find("colliderProjector").gameObject.GetComponent<AudioSource>().mute = true;
		projectorRyas.active = false;
		GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().openDoor = true;
		GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().strictNo = true;
		movieLevel.active = false;

	}

	/// <summary>
	/// Adds 0.01 to cameraChairCinema's local z each call while moveCam is set and z is below 1.3;
	/// from z 0 that takes 130 steps, about 10.4 seconds. Rescheduling comes first, so the loop
	/// keeps running even when moveCam is false.
	/// </summary>
	public virtual void  moveCamera () 
	{
		Invoke("moveCamera", 0.08F);
		if(moveCam)
		if(GameObject.Find("cameraChairCinema").gameObject.transform.localPosition.z < 1.3f)
		{
			float newZ;
			Vector3 cameraPosition;
			newZ = GameObject.Find("cameraChairCinema").gameObject.transform.localPosition.z + 0.01F;
			cameraPosition = GameObject.Find("cameraChairCinema").gameObject.transform.localPosition;
			cameraPosition.z = newZ;
			GameObject.Find("cameraChairCinema").gameObject.transform.localPosition = cameraPosition;
		}
	}

	/// <summary>
	/// Mirrors moveCamera, lowering local z by 0.01 every 0.08 seconds while z is above 0.
	/// </summary>
	public virtual void  moveOutCamera () 
	{
		moveCam = false;
		Invoke("moveOutCamera", 0.08F);
		if(GameObject.Find("cameraChairCinema").gameObject.transform.localPosition.z > 0)
		{
			float newZ;
			Vector3 cameraPosition;
			newZ = GameObject.Find("cameraChairCinema").gameObject.transform.localPosition.z - 0.01F;
			cameraPosition = GameObject.Find("cameraChairCinema").gameObject.transform.localPosition;
			cameraPosition.z = newZ;
			GameObject.Find("cameraChairCinema").gameObject.transform.localPosition = cameraPosition;
		}
	}
}
