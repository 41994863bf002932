/*
 * Drives the cinema projector. The screen starts dark; when the player aims at it from within 1.5
 * units and cinemaReel has stored a collectedFilm, Interact places the film: it records
 * placedMovie, activates activeObject, drops both reels to fixed heights, plays a sound, turns the
 * screen white with no emission and loops movSeat. The reels spin every frame, whether or not a
 * film is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class cinemaStart : MonoBehaviour {

	/// <summary>
	/// Empty means no reel has been picked; cinemaReel writes the film name here.
	/// </summary>
	public string collectedFilm = string.Empty;
	public Text adviceText;
	public object target;
	public float distance;
	public bool ableSet;
	public bool isSet;
	public GameObject activeObject;
	public MovieTexture movSeat;
	/// <summary>
	/// Copy of collectedFilm taken when the film is used.
	/// </summary>
	public string placedMovie = string.Empty;
	public GameObject reel1;
	public GameObject reel2;

	// Use this for initialization
	public void Start () {
		
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
		// Black base colour with a dim grey emission gives the unlit screen.
		GameObject.Find ("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.black);
		GameObject.Find ("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.3f,0.3f,0.3f,0.3f));

	}

	// Update is called once per frame
	public void Update () {
		distance = Vector3.Distance (GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

		target = mainScript.target;
		// Needs a collected film and the projector still unused.
		if (object.Equals (target, gameObject.name) && isSet == false && distance <= 1.5 && collectedFilm != string.Empty) {
			ableSet = true;
			adviceText.text = "E: USE";
			adviceText.enabled = true;
		} else if (target == null || (attributes)GameObject.Find (target as string).gameObject.GetComponent (typeof(attributes)) == null || (distance > 1.5 && object.Equals (target, gameObject.name))) {
			ableSet = false;
			adviceText.enabled = false;
		}

		if (Input.GetButtonDown("Interact") && ableSet && isSet == false) {
			adviceText.enabled = false;
			isSet = true;
			placedMovie = collectedFilm;
			activeObject.active = true;
			// Both reels move to fixed world heights; x and z are kept.
			reel1.gameObject.transform.position = new Vector3 (reel1.gameObject.transform.position.x, -36.4f, reel1.gameObject.transform.position.z);
			reel2.gameObject.transform.position = new Vector3 (reel2.gameObject.transform.position.x, -36.77f, reel2.gameObject.transform.position.z);
			gameObject.GetComponent<AudioSource> ().Play ();
			// Reverses Start's look: white base colour and black emission.
			GameObject.Find ("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
			GameObject.Find ("screenCinema").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
			movSeat.loop = true;
			movSeat.Play ();
		}
			// Outside the Interact block, so both reels turn at 200 degrees per second about their
			// y axis every frame.
			reel1.gameObject.transform.Rotate (0, Time.deltaTime*200, 0);
			reel2.gameObject.transform.Rotate (0, Time.deltaTime*200, 0);
	}
}
