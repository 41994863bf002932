/*
 * Runs a scene that starts when the player stays in this trigger zone. On entry, the red material
 * glows and a child sound plays. After one second the psy_chair character speaks, and after two
 * more seconds staying is set. While the shared mainScript.target equals "headRotate" and staying
 * holds, Update plays this object's audio and moves the main camera forward. When the camera's
 * local z reaches 2.5, it calls psyMan.warp once.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class squareCollider : MonoBehaviour {
	
	public bool ableStay, staying, said, startedCam, nowStay, warped, musicPlaying;
	
	public object target;
	
	public float speed = 0.2f;
	
	public Material red;
	
	void Start () {
	}
	
	void Update () {
		
		target = mainScript.target;
		
		if (Equals(target, "headRotate") && staying == true && ableStay == true) {
			startedCam = true;
			if (musicPlaying != true) {
				musicPlaying = true;
				gameObject.GetComponent<AudioSource>().Play();
			}
		} else {
			startedCam = false;
			musicPlaying = false;
			gameObject.GetComponent<AudioSource>().Stop();
		}
		
		if (startedCam == true) Camera.main.gameObject.transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
		else if (warped != true) Camera.main.gameObject.transform.localPosition = new Vector3 (0, 1.28f, 0);
		
		if (Camera.main.gameObject.transform.localPosition.z >= 2.5f && warped != true) {
			speed = 0;
			red.SetColor("_EmissionColor", Color.black);
			GameObject.Find("psy_chair").gameObject.GetComponent<psyMan>().warp();
			warped = true;
		}
	}
	
	IEnumerator OnTriggerStay (Collider other) {
		if (other.gameObject.name == "Player" && ableStay == true && said != true) {
			said = true;
			nowStay = true;
			red.SetColor("_EmissionColor", Color.red);
			gameObject.transform.GetChild(0).GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(1);
			// Leaving during the one-second wait clears nowStay, so the line is not spoken and
			// staying stays false.
			if (nowStay == true) {
				StartCoroutine(GameObject.Find("psy_chair").gameObject.GetComponent<psyMan>().psySay("Now look into my eyes.", 2));
				yield return new WaitForSeconds(2);
				staying = true;
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.gameObject.name == "Player") {
			nowStay = false;
			staying = false;
			said = false;
			red.SetColor("_EmissionColor", Color.black);
		}
	}
}
