/*
 * Stops this object when the Player is more than 90 units away, and sets speed to one when nearer
 * and ableMove holds. It translates the object along local z by speed per second, and spins both
 * tram wheels each frame at wheelSpeed.
 */
using UnityEngine;
using System;

[Serializable]
public class trainMoving : MonoBehaviour {
	
	public int speed;
	public float wheelSpeed;
	public float distance;
	public bool ableMove;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		
		if (distance <= 90) {
			if (ableMove == true)
				speed = 1;
		} else {
			speed = 0;
		}
		
		GameObject.Find("Tram_wheel_A").gameObject.transform.Rotate(Time.deltaTime * wheelSpeed, 0, 0);
		GameObject.Find("Tram_wheel_B").gameObject.transform.Rotate(Time.deltaTime * wheelSpeed, 0, 0);
		
		gameObject.transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
	}
}
