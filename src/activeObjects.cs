/*
 * Each frame, toggles every object in tm by the player's distance. Inside activeDistance they are
 * activated. At or beyond it they are deactivated, unless Door_Lib's cinemaExitDoor reports
 * opened, which leaves them as they are.
 */
using UnityEngine;

[System.Serializable]
public class activeObjects : MonoBehaviour
{
	public float distance;
	public float activeDistance;
	public GameObject[] tm;

	public void Start ()
	{
	}
	
	public void Update ()
	{
		distance = Vector3.Distance (GameObject.Find ("Player").transform.position, this.transform.position);
		
		if (distance >= activeDistance) {
			if (GameObject.Find ("Door_Lib").gameObject.GetComponent<cinemaExitDoor> ().opened == false) {
				//Disable every object
				arrayActive (false);
			} else {
				return;
			}
		} else {
			//Enable all objects in range
			arrayActive (true);
		}
	}
	
	public void arrayActive (object what)
	{
		foreach (GameObject element in tm) {
			element.active = (bool)what;
		}
	}
}
