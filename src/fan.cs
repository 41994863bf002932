/*
 * Spins its object about local z at 50 degrees per second.
 */
using UnityEngine;

public class fan : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		gameObject.transform.Rotate(0, 0, Time.deltaTime*50);
	}
}
