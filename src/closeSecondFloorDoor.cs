/*
 * When Player enters the trigger while the secondFloorDoor on "doorSecondFloorActiveCollision"
 * reports gotKeys, closes the first door via doorClose.closeDoor and destroys "classroom" and
 * "corridor_0"; closed lets this happen only once.
 */
using UnityEngine;

public class closeSecondFloorDoor : MonoBehaviour {

	public bool closed;

	// Use this for initialization
	public void Start () {
		
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player" && !closed && (GameObject.Find ("doorSecondFloorActiveCollision").gameObject.GetComponent (typeof(secondFloorDoor)) as secondFloorDoor).gotKeys) {
			(GameObject.Find ("doorSecondFloorFirstActive").gameObject.GetComponent (typeof(doorClose)) as doorClose).closeDoor ();
			closed = true;
			Destroy (GameObject.Find ("classroom").gameObject);
			Destroy (GameObject.Find ("corridor_0").gameObject);
		}
	}
	
	// Update is called once per frame
	public void Update () {
	}
}
