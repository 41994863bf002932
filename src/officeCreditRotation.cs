/*
 * Spins this object about its Y axis at 10 degrees per second while ableRotation is true.
 */
using UnityEngine;

[System.Serializable]
public class officeCreditRotation : MonoBehaviour {

	public bool ableRotation;


	public void Start () {

	}

	public void Update () {
		if (ableRotation == true) {
			this.gameObject.transform.Rotate(0, 10 * Time.deltaTime, 0);
		}
	}
}
