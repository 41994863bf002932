/*
 * When Player first enters the trigger, plays the door sound, detaches the player from its parent
 * and starts closing "Door_Lib" at 100 degrees per second the other way about z. When the door's
 * rotation.z reaches zero or less, it unloads a scene and destroys "clock1" and deleteObject.
 * played makes the trigger act only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class closeLibraryDoor : MonoBehaviour {

	public bool ableClose;
	public object nowDoor;
	public bool played;
	public GameObject deleteObject;
	public GameObject deleteObject2;

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player" && !played) {
			ableClose = true;
			GameObject.Find ("Door_Lib").gameObject.GetComponent<AudioSource> ().Play ();
			played = true;
			GameObject.Find ("Player").gameObject.transform.parent = null;
		}
	}

	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		if (ableClose) {
			if (GameObject.Find ("Door_Lib").gameObject.transform.rotation.z > 0)
				GameObject.Find ("Door_Lib").gameObject.transform.Rotate (0, 0, Time.deltaTime * -100);
		}
		// Requiring ableClose makes this cleanup run only once, since it clears the flag.
		if (GameObject.Find ("Door_Lib").gameObject.transform.rotation.z <= 0 && ableClose) {
			ableClose = false;
			// Scene 3 is tried first; if that returns false or throws, scene 5 is unloaded
			// instead.
			try {
				if (!SceneManager.UnloadScene (3))
					SceneManager.UnloadScene (5);
			} catch (System.Exception) {
				SceneManager.UnloadScene (5);
			}
			Destroy (GameObject.Find ("clock1").gameObject);
			Destroy (deleteObject);
		}

	}
}
