/*
 * Activates the office object the first time deskCommonEnding reports ableSpawnOffice; spawned
 * keeps this from repeating.
 */
using UnityEngine;

[System.Serializable]
public class officeManager : MonoBehaviour {

	public bool spawned;

	public GameObject office;

	public GameObject deskCollider;

	public void Start () {
		deskCollider = GameObject.Find("deskEndingCollider").gameObject;
	}


	public void Update () {
		if (deskCollider.GetComponent<deskCommonEnding>().ableSpawnOffice == true
		&& !spawned) {
			spawned = true;
			this.office.active = true;
		}
	}
}
