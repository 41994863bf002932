/*
 * Tracks whether Player is inside the trigger and, once cinemaDoorPuzzle on
 * "doorCinemaPuzzleEvent" reports deleteHall, fades the Gramophone out and then deactivates three
 * objects. muted keeps Update from starting the fade more than once.
 */
using UnityEngine;
using System.Collections;

public class cinemaMusicOff : MonoBehaviour {

	public bool inCinema;
	public bool muted;
	public GameObject deleteObject1;
	public GameObject deleteObject2;
	public GameObject deleteObject3;

	// Use this for initialization
	public void Start () {
		
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player")
			inCinema = true;
	}

	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "Player")
			inCinema = false;
		
	}

	public void Update () {
		if ((GameObject.Find ("doorCinemaPuzzleEvent").gameObject.GetComponent (typeof(cinemaDoorPuzzle)) as cinemaDoorPuzzle).deleteHall && !muted)
			StartCoroutine (muteRecord ());
	}

	public IEnumerator muteRecord () {
		// Set before the first yield so later Update frames see it and start no second coroutine.
		muted = true;
		// Drops 0.01 every 0.05 s, so a fade from volume 1 takes about 100 steps, roughly 5
		// seconds.
		while (GameObject.Find ("Gramophone").gameObject.GetComponent<AudioSource> ().volume > 0) {
			GameObject.Find ("Gramophone").gameObject.GetComponent<AudioSource> ().volume -= 0.01f;
			yield return new WaitForSeconds (0.05f);
		}
		deleteObject1.active = false;
		deleteObject2.active = false;
		deleteObject3.active = false;
	}
}
