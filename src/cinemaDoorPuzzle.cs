/*
 * Controls a two-leaf door that opens on Interact only when playerWear is "tie", or when openDoor
 * is set from outside, as cinemaChair's endMovie does. While openDoor is set, door2CinemaPuzzle
 * and door1CinemaPuzzle turn in opposite directions at 80 degrees per second until door2's yaw
 * reaches 80. Unless strictNo is set, the doors then close again once the player is more than 4
 * units away and cinemaMusicOff reports inCinema. When door2's yaw passes 180, both leaves snap
 * back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[Serializable]
public class cinemaDoorPuzzle : MonoBehaviour 
{
	/// <summary>
	/// Only the value "tie" allows the open prompt; this class never assigns it.
	/// </summary>
	public string playerWear;
	public bool ableOpen;
	public bool opened;
	public Text adviceText;
	public bool openDoor;
	public object target;
	public float distance;
	public bool ableClose;
	public bool deleteHall;
	public bool soundDelete;
	/// <summary>
	/// When set, the doors stay open, because the branch that stops opening and arms ableClose is
	/// skipped.
	/// </summary>
	public bool strictNo;

	public virtual void  Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	public virtual void  Update () 
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The prompt appears within 1.5 units but is hidden only beyond 1.6 units. deleteHall
		// blocks it after a completed close.
		if(object.Equals(target, gameObject.name) && !opened && distance <= 1.5f && deleteHall == false  && playerWear == "tie" && opened == false)
		{
			adviceText.text = "E: OPEN";
			adviceText.enabled = true;
			ableOpen = true;
		}else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1.6f && object.Equals(target, gameObject.name))
		{
			ableOpen = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact") && ableOpen && !opened)
		{
			adviceText.enabled = false;
			opened = true;
			openDoor = true;
			playSound();
		}if(openDoor)
		if(GameObject.Find("door2CinemaPuzzle").gameObject.transform.rotation.eulerAngles.y <80)
		{
			// Scaled by Time.deltaTime, so each leaf turns 80 degrees per second whatever the
			// frame rate.
			GameObject.Find("door2CinemaPuzzle").gameObject.transform.Rotate (0, Time.deltaTime * 80, 0);
			GameObject.Find("door1CinemaPuzzle").gameObject.transform.Rotate (0, Time.deltaTime * -80, 0);
		}
		if(GameObject.Find("door2CinemaPuzzle").gameObject.transform.rotation.eulerAngles.y >=80 && !strictNo)
		{
			openDoor = false;
			if(distance>4 && GameObject.Find("cinemaCollider").gameObject.GetComponent<cinemaMusicOff>().inCinema)
			ableClose = true;
		}
		// Closing turns past 0, and the yaw wraps into the upper range, for example a small
		// negative step reads as about 359. That is how a finished close is detected before both
		// leaves are reset to exactly 0.
		if(GameObject.Find("door2CinemaPuzzle").gameObject.transform.rotation.eulerAngles.y > 180)
		{
			openDoor = false;
			ableClose = false;
			float door2Angle;
			Quaternion door2Rotation;
			Vector3 door2Euler;
			float door1Angle;
			Quaternion door1Rotation;
			Vector3 door1Euler;
			door2Angle = 0F;
			door2Rotation = GameObject.Find("door2CinemaPuzzle").gameObject.transform.rotation;
			door2Euler = door2Rotation.eulerAngles;
			door2Euler.y = door2Angle;
			door2Rotation.eulerAngles = door2Euler;
			GameObject.Find("door2CinemaPuzzle").gameObject.transform.rotation = door2Rotation;
			door1Angle = 0F;
			door1Rotation = GameObject.Find("door1CinemaPuzzle").gameObject.transform.rotation;
			door1Euler = door1Rotation.eulerAngles;
			door1Euler.y = door1Angle;
			door1Rotation.eulerAngles = door1Euler;
			GameObject.Find("door1CinemaPuzzle").gameObject.transform.rotation = door1Rotation;
			if(GameObject.Find("cinemaCollider").gameObject.GetComponent<cinemaMusicOff>().inCinema)
			deleteHall = true;
		}
		if(ableClose)
		{
			GameObject.Find("door2CinemaPuzzle").gameObject.transform.Rotate (0, Time.deltaTime * -80, 0);
			GameObject.Find("door1CinemaPuzzle").gameObject.transform.Rotate (0, Time.deltaTime * 80, 0);
			// soundDelete limits the closing sound to the first frame that ableClose is true.
			if(!soundDelete)
			{
				soundDelete = true;
				playSound();
			}
		}
	}
    public virtual void  playSound () 
	{
		GameObject.Find("door2CinemaPuzzle").gameObject.GetComponent<AudioSource>().Play();
	}

}
