/*
 * Plays a scripted bed respawn. Start runs as a coroutine: it waits five seconds, restores camera,
 * speed and sensitivity, unloads scenes, destroys the assigned objects and places the player. It
 * then starts animate alongside its own later scale calls. animate locks view rotation for the
 * bedRespawn animation and returns control afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;

[System.Serializable]
public class bedRespawn : MonoBehaviour
{
	public FirstPersonController controller;
	public GameObject secondFloor;
	public GameObject disableObject;
	public GameObject disableObject2;
	
	public IEnumerator Start () {
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().crosshair.enabled = false;
		controller = GameObject.Find ("Player").gameObject.GetComponent<FirstPersonController> ();
		yield return new WaitForSeconds(5);
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		controller.m_WalkSpeed = 4;
		// Y sensitivity is reset only when X differs from normalSensitivity, so a changed Y with a
		// matching X stays as it is.
		if (controller.m_MouseLook.XSensitivity != GameObject.Find("Player").gameObject.GetComponent<mainScript>().normalSensitivity) {
			controller.m_MouseLook.XSensitivity = GameObject.Find("Player").gameObject.GetComponent<mainScript>().normalSensitivity;
			controller.m_MouseLook.YSensitivity = GameObject.Find("Player").gameObject.GetComponent<mainScript>().normalSensitivity;
		}
		SceneManager.UnloadScene(4);
		
		// Scene 11 is unloaded inside a try with an empty catch, so a failure there does not stop
		// the rest of the sequence.
		try {
		    SceneManager.UnloadScene(11);
		}
		catch (System.Exception) {
		}
			
		Destroy(secondFloor);
		Destroy(disableObject);
		Destroy(disableObject2);
		GameObject.Find ("Player").gameObject.transform.position = new Vector3 (112.23f, 3.78f, -19.64f);
		Vector3 euler = GameObject.Find ("Player").gameObject.transform.eulerAngles;
		euler.y = 270;
		GameObject.Find ("Player").gameObject.transform.eulerAngles = euler;
		StartCoroutine(animate());
		// From scene start, animate begins at 5 s, upScale at 8 s and disableScale at 11.5 s, and
		// animate finishes at 21 s.
		yield return new WaitForSeconds(3);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().upScale());
		yield return new WaitForSeconds(3.5f);
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableScale();
	}
	
	public void Update ()
	{
	}
	
	public IEnumerator animate () {
		GameObject.Find ("Player").gameObject.GetComponent<Animator> ().enabled = true;
		controller.noRotateView = true;
		Vector3 euler = GameObject.Find ("FirstPersonCharacter").gameObject.transform.eulerAngles;
		euler.x = 0;
		GameObject.Find ("FirstPersonCharacter").gameObject.transform.eulerAngles = euler;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(false);
		GameObject.Find ("Player").gameObject.transform.position = new Vector3 (112.23f, 3.78f, -19.64f);
		GameObject.Find ("Player").gameObject.GetComponent<Animator> ().Play ("bedRespawn");
		yield return new WaitForSeconds(16);
		euler = GameObject.Find ("FirstPersonCharacter").gameObject.transform.eulerAngles;
		euler.x = 0;
		GameObject.Find ("FirstPersonCharacter").gameObject.transform.eulerAngles = euler;
		// Init re-reads the current body and camera rotations, so mouse look continues from the
		// pose the animation left rather than its earlier target rotation.
		controller.m_MouseLook.Init (GameObject.Find ("Player").gameObject.transform, GameObject.Find ("FirstPersonCharacter").gameObject.transform);
		controller.noRotateView = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().disableMovement(true);
		GameObject.Find ("Player").gameObject.GetComponent<Animator> ().enabled = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().crosshair.enabled = true;
	}
}
