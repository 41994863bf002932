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
		bool condition = true;
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
		if (((saveSystem)GameObject.Find ("Player").gameObject.GetComponent (typeof(saveSystem))).read ("med_root_girl") == "yes" || ((saveSystem)GameObject.Find ("Player").gameObject.GetComponent (typeof(saveSystem))).read ("med_root_milk") == "yes")
			oneSkip = true;
		if (gameObject.name == "school_OS_disk" && oneSkip == condition) {
			warDisk.active = true;
			Destroy (gameObject);
		}
	}

	public void take () {
		Destroy (gameObject);
	}

	public void launch () {
		if (!launched) {
			gameObject.GetComponent<MeshCollider> ().isTrigger = false;
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			gameObject.GetComponent<Rigidbody> ().AddForce (transform.forward * -200);
			launched = true;
		}
	}
}
