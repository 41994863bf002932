/*
 * Fires once, when the player enters after enterRoomCollider's chatGod has escape set. It shows
 * "Weird." for 2.5 and swaps the background music, and played blocks any repeat.
 */
using UnityEngine;

[System.Serializable]
public class blackRoomOut : MonoBehaviour
{
	public AudioClip newBackground;
	public bool played = false;
	
	public void Start ()
	{
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "Player" && GameObject.Find("enterRoomCollider").gameObject.GetComponent<chatGod>().escape && !played) {
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("Weird.", 2.5f);
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(newBackground, 0.03f);
			played = true;
		}
	}
	
	public void Update ()
	{
	}
}
