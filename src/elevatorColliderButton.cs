/*
 * Tracks in buttonEnable whether the object named Player is inside this trigger, and plays the
 * attached sound on both entry and exit.
 */
using UnityEngine;

[System.Serializable]
public class elevatorColliderButton : MonoBehaviour
{
	public bool buttonEnable;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// This fires on every physics step while the player is inside, so the flag stays true until
	/// the exit.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			buttonEnable = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			buttonEnable = false;	
			gameObject.GetComponent<AudioSource>().Play();			
		}
	}
	public void Start()
	{
	}
	public void Update()
	{
	}
}
