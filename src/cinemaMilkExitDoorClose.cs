/*
 * Swings the exit door shut and switches to the final music once a collider enters the trigger.
 * OnTriggerEnter sets ableClose, and Update turns the door about z at 100 degrees per second until
 * its rotation.z is no longer negative. played makes the sound and music start only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cinemaMilkExitDoorClose : MonoBehaviour {

	public bool ableClose;
	public GameObject nowDoor;
	public bool played;
	public AudioClip finalBackground;

	public void OnTriggerEnter (Collider other)
	{
		ableClose = true;
		if (!played) {
			nowDoor.gameObject.GetComponent<AudioSource> ().Play ();
			(GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript)) as mainScript).playBgMusic (finalBackground, 0.4f);
			// Index 1 is the Player's second AudioSource; with loop off, the final track plays
			// once.
			GameObject.Find ("Player").gameObject.GetComponents<AudioSource> () [1].loop = false;
			played = true;
		}
	}

	// Use this for initialization
	public void Start () {
		nowDoor = GameObject.Find ("Door_Wood_Exit_Default").gameObject;
	}

	// Update is called once per frame
	public void Update () {
		if (ableClose) {
			if (nowDoor.gameObject.transform.rotation.z < 0)
				nowDoor.gameObject.transform.Rotate (0, 0, Time.deltaTime * 100);
		}
		// rotation.z is the quaternion component, so this stops the swing when its sign reaches
		// zero.
		if (nowDoor.gameObject.transform.rotation.z >= 0)
			ableClose = false;
	}

	public void unLoad () {
		SceneManager.UnloadScene (5);
	}
}
