/*
 * A floppy disk the player can take when aiming at it from within 1.2 units. On Start, if the save
 * holds "yes" for "med_root_girl" or "med_root_milk", the disk named "school_OS_disk" activates
 * warDisk and removes itself. Taking writes diskName into the diskReader on "FloppyDrive" and
 * destroys this object; launch turns the disk into a physics body pushed backwards once.
 */
using UnityEngine;
using UnityEngine.UI;

public class computerDisk : MonoBehaviour {

	public float distance;
	public Text adviceText;
	public object target;
	public bool allowTake;
	public bool took;
	public GameObject nameText;
	public bool insertAnimation;
	public bool printAnimation;
	public bool launched;
	public GameObject warDisk;
	public bool oneSkip;
	public string diskName = "school";

	// Use this for initialization
	public void Start () {
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
		// oneSkip is computed for every disk, but only "school_OS_disk" acts on it.
		if (((saveSystem)GameObject.Find ("Player").gameObject.GetComponent (typeof(saveSystem))).read ("med_root_girl") == "yes" || ((saveSystem)GameObject.Find ("Player").gameObject.GetComponent (typeof(saveSystem))).read ("med_root_milk") == "yes")
			oneSkip = true;
		if (gameObject.name == "school_OS_disk" && oneSkip) {
			warDisk.active = true;
			Destroy (gameObject);
		}
	}

	public void Update () {
		distance = Vector3.Distance (GameObject.Find ("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		if (object.Equals (target, gameObject.name) && !took && distance <= 1.2f) {
			adviceText.text = "E: TAKE";
			adviceText.enabled = true;
			allowTake = true;
		} else if (allowTake) {
			adviceText.enabled = false;
			allowTake = false;
		}
		if (Input.GetButtonDown ("Interact") && allowTake)
			take ();
	}

	public void take () {
		adviceText.enabled = false;
		// The drive learns which disk was inserted through this field.
		GameObject.Find ("FloppyDrive").gameObject.GetComponent<diskReader> ().disk_name = diskName;
		Destroy (gameObject);
	}

	public void launch () {
		if (!launched) {
			// Turning off trigger and kinematic lets physics move the disk; the force of -200
			// along forward pushes it backwards, and launched allows this only once.
			gameObject.GetComponent<MeshCollider> ().isTrigger = false;
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			gameObject.GetComponent<Rigidbody> ().AddForce (transform.forward * -200);
			launched = true;
		}
	}
}
