/*
 * Closes the secret room once secretButtonPush reports secretRoomOpen and Player enters the
 * trigger. Update then slides "secretFloorMove" along +x at one unit per second until its local x
 * reaches 0. On the first moving frame it detaches the player, disables the secret button, plays
 * the floor sound, switches the background music and schedules disableObject to be deactivated
 * five seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class closeSecretRoom : MonoBehaviour {

	public bool ableClose;
	public GameObject disableObject;
	public AudioClip newBackground;
	public bool musicOn;

	// Use this for initialization
	public void Start () {
		
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player" && (GameObject.Find ("secretButton").gameObject.GetComponent (typeof(secretButtonPush)) as secretButtonPush).secretRoomOpen)
			ableClose = true;
	}

	
	// Update is called once per frame
	public void Update () {
		if (ableClose) {
			// Vector3.right times deltaTime moves one unit per second; Translate uses the object's
			// own axes.
			if (GameObject.Find ("secretFloorMove").transform.localPosition.x < 0) {
				GameObject.Find ("secretFloorMove").gameObject.transform.Translate ( Vector3.right * Time.deltaTime);
				// musicOn limits the one-time actions to the first moving frame.
				if (!musicOn) {
					musicOn = true;
					GameObject.Find ("Player").gameObject.transform.parent = null;
					(GameObject.Find ("secretButton").gameObject.GetComponent (typeof(secretButtonPush)) as secretButtonPush).pressAble = false;
					GameObject.Find ("secretFloorMove").gameObject.GetComponent<AudioSource> ().Play ();
					(GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript)) as mainScript).playBgMusic (newBackground, 0.03f);
					StartCoroutine (disableRoom ());
				}
				// Returning early keeps ableClose set while the floor is still moving; it is
				// cleared only once x is 0 or more.
				return;
			}
			ableClose = false;
		}
	}

	/// <summary>
	/// Waits five seconds from the first moving frame, then hides the room.
	/// </summary>
	public IEnumerator disableRoom () {
		yield return new WaitForSeconds (5);
		disableObject.active = false;
	}
}
