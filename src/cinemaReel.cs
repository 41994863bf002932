/*
 * Lets the player take one film reel, Godzilla or TopHat, when aiming at it from within 1.2 units
 * and while the projector's cinemaStart has no collectedFilm yet. Taking a reel writes its film
 * into cinemaStart.collectedFilm, which enables the projector, then unloads scene 3, destroys the
 * reel's parent and activates elevatorWall for Godzilla or movieLevel for TopHat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cinemaReel : MonoBehaviour {

	public Text adviceText;
	public object target;
	public float distance;
	public bool abletake;
	public bool taken;
	/// <summary>
	/// Stays empty until a known collider is aimed at; it decides which object is activated on
	/// take.
	/// </summary>
	public string targetFilm = string.Empty;
	public GameObject elevatorWall;
	public GameObject movieLevel;

	// Use this for initialization
	public void Start () {
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	public void Update () {
		distance = Vector3.Distance (GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		target = mainScript.target;
		// Once either reel has been taken, collectedFilm is no longer empty, so the other reel
		// shows no prompt.
		if (object.Equals (target, gameObject.name) && taken == false && distance <= 1.2f && (GameObject.Find ("colliderProjector").gameObject.GetComponent (typeof(cinemaStart)) as cinemaStart).collectedFilm == string.Empty) {
			abletake = true;
			// A target name other than these two enables taking without changing the text or
			// targetFilm.
			if (object.Equals (target, "colliderGodzilla")) {
				adviceText.text = "E: REALLY BAD AND USELESS \"GODZILLA VS KING-KONG\" MOVIE";
				targetFilm = "Godzilla";
			} else if (object.Equals (target, "colliderTopHat")) {
				adviceText.text = "E: USEFUL FILM THAT WILL HELP YOU TO MAKE NEXT IN-GAME DECISION";
				targetFilm = "TopHat";
			}
			adviceText.enabled = true;
		} else if (target == null || (attributes)GameObject.Find (target as string).gameObject.GetComponent (typeof(attributes)) == null || (distance > 1.2f && object.Equals (target, gameObject.name))) {
			abletake = false;
			adviceText.enabled = false;
		}

		if (Input.GetButtonDown("Interact") && abletake && taken == false) {
			adviceText.enabled = false;
			taken = true;
			GameObject.Find ("tableWithReels").gameObject.GetComponent<AudioSource> ().Play ();
			(GameObject.Find ("colliderProjector").gameObject.GetComponent (typeof(cinemaStart)) as cinemaStart).collectedFilm = targetFilm;
			SceneManager.UnloadScene (3);
			// Destruction is deferred to the end of the frame, so the lines after this still run.
			Destroy (gameObject.transform.parent.gameObject);
			if (targetFilm == "Godzilla")
				elevatorWall.active = true;
			else if (targetFilm == "TopHat")
				movieLevel.active = true;
		}
	}
}
