/*
 * Lets the player press a hidden button once, when they look at it from within 1.4 units, and that
 * press opens a secret room by sliding the secretFloorMove object. The press turns on
 * invisibleWall's collider and activates ableObject. It also parents the player to parentObject so
 * they ride the moving floor, mutes music through mainScript's coroutine and plays sounds. On
 * later frames the button sinks and the floor slides left until its local x reaches -4.3. At that
 * point the wall collider is turned off and the player is unparented.
 */
using UnityEngine;
using UnityEngine.UI;

public class secretButtonPush : MonoBehaviour {
	public Text adviceText;
	public bool pressed;
	public bool allow;
	public float distance;
	public object target;
	public bool pressAble;//jest wcisniety
	public object pressPos;
	public bool secretRoomOpen;

	public GameObject ableObject;
	public GameObject parentObject;
	// Use this for initialization
	void Start () {
		adviceText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The prompt appears at 1.4 units but only hides beyond 1.6, so between the two distances
		// the previous prompt state holds and small movements at the edge don't make it flicker.
		if(object.Equals(target, gameObject.name) && pressed == false && distance <= 1.4f){
			adviceText.text = "E: PRESS";
			adviceText.enabled = true;
			allow = true;
		}else if(target == null || (GameObject.Find((string)target).gameObject.GetComponent<attributes>()==null) || ((distance > 1.6f) && object.Equals(target, gameObject.name))){
			allow = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact") && allow && pressed == false){
			adviceText.enabled = false;
			pressed = true;

			// pressAble drives the sinking and sliding below, while pressed stays true so the
			// press can't happen again.
			pressAble = true;
			gameObject.GetComponent<AudioSource>().Play();
			pressPos = GameObject.Find("Player").gameObject.transform.position;
			GameObject.Find("invisibleWall").gameObject.GetComponent<BoxCollider>().enabled = true;

			ableObject.active = true;
			secretRoomOpen = true;
			GameObject.Find("Player").gameObject.transform.parent = parentObject.transform;	
			StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().muteMusic());
			GameObject.Find("secretFloorMove").gameObject.GetComponent<AudioSource>().Play();
			gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor",Color.black);
		}
		// The button sinks at 0.15 units per second until its local y is 0.25.
		if(pressAble && gameObject.transform.localPosition.y > 0.25f){
			transform.Translate (new Vector3(0,-0.15f,0) * Time.deltaTime);
		}
		if(pressAble && GameObject.Find("secretFloorMove").transform.localPosition.x > -4.3f){
			GameObject.Find("secretFloorMove").gameObject.transform.Translate (new Vector3(-1,0,0) * Time.deltaTime);
		}else
		if(GameObject.Find("secretFloorMove").transform.localPosition.x <= -4.3f){
			GameObject.Find("invisibleWall").gameObject.GetComponent<BoxCollider>().enabled = false;
			pressAble = false;
			GameObject.Find("Player").gameObject.transform.parent = null;
		}
	}
}
