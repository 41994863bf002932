/*
 * When the Player enters this trigger, turns Door_Wood_Exit_Default back about z at 100 degrees
 * per second until its quaternion z component reaches 0. The door sound plays only on the first
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[Serializable]
public class cinemaExitExitDoorClose : MonoBehaviour 
{
		public bool ableClose;
		public GameObject nowDoor;
		public bool played;

	public virtual void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.name == "Player")
        {
            ableClose = true;
            // played keeps later entries from replaying the sound while still restarting the
            // close.
            if (!played)
            {
                nowDoor.gameObject.GetComponent<AudioSource>().Play();
                played = true;
            }
       }
    }

	public virtual void  Start () {
		nowDoor = GameObject.Find("Door_Wood_Exit_Default").gameObject;
	}
	
	public virtual void  Update () 
	{
		if(ableClose)
		if(nowDoor.gameObject.transform.rotation.z < 0)
		{
			nowDoor.gameObject.transform.Rotate (0, 0, Time.deltaTime * 100);
		}if(nowDoor.gameObject.transform.rotation.z >= 0)
		{
			ableClose = false;
		}
	}

	/// <summary>
	/// Unloads the scene at build index 5.
	/// </summary>
	public virtual void  unLoad () 
	{
		SceneManager.UnloadScene(5);
	}

}
