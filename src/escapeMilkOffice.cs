using UnityEngine;
using UnityEngine.UI;

public class escapeMilkOffice : MonoBehaviour {

	public bool ableInterract;

	public Text adviceText;

	void Start () {
	}

	void Update () {
	}

	public void OnTriggerStay(Collider other) {
		var ns = true;
		if(other.gameObject.name == "Player" && ableInterract == ns)
			GameObject.Find("escapeDoorCollider").gameObject.GetComponent<escapeMilkDoor>().ableInterract = ns;
	}

	public void OnTriggerExit(Collider other) {
		var ns = true;
		if(other.gameObject.name == "Player" && ableInterract == ns) {
			var door = GameObject.Find("escapeDoorCollider").gameObject.GetComponent<escapeMilkDoor>();
			door.ableInterract = door.ableClose = false;
			adviceText.enabled = false;
		}
	}
}
