/*
 * Shows an "E: PUSH" prompt while the player is within 1.2 units and targeting this button.
 * Interact presses it once and plays a click. One second later, arrive plays the ElevatorTop
 * sound, and two seconds after that openDoors plays the door animation and hall sound. While
 * pressed, the button sinks toward local y 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class elevatorButton : MonoBehaviour
{
	public float distance;
	public Text adviceText;
	public object target;
	public bool pressed;
	public bool allowPress;
	public void Start()
	{
		adviceText= GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	public void Update()
	{
		distance = Vector3.Distance (GameObject.Find ("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The target name is resolved with GameObject.Find and compared with this object's name,
		// so another object with the same name would also match.
		if (distance <= 1.2f && target != null && GameObject.Find((string)target).gameObject.name == gameObject.name && !pressed)
		{
			adviceText.text = "E: PUSH"; 
			adviceText.enabled = true;
			allowPress = true;
		}
		else if (target == null || (GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null) || distance > 1.2f && GameObject.Find((string)target).gameObject.name == gameObject.name)
		{
			adviceText.enabled = false;
			allowPress = false;
		}
		if (Input.GetButtonDown ("Interact") && allowPress == true && !pressed)
		{
			adviceText.enabled = false;
			pressed = true;
			gameObject.GetComponent<AudioSource>().Play();
			// Invoke looks the method up by its string name, so renaming arrive or openDoors
			// breaks this chain without a compile error.
			Invoke("arrive",1f);
		}
		if (pressed == true) {
			// At 0.1 units per second, a button starting at y 0.6 needs about one second to sink.
			if (transform.localPosition.y > 0.5f)
			{
				transform.Translate(new Vector3 (0,-0.1f,0)*Time.deltaTime);
			}
		}		
	}
	public void arrive()
	{
		GameObject.Find ("ElevatorTop").gameObject.GetComponent<AudioSource> ().Play ();
		Invoke ("openDoors", 2f);
	}
	public void openDoors()
	{
		GameObject.Find ("ElevatorTop").gameObject.GetComponent<Animation> ().Play ("OpenDoors");
		GameObject.Find ("elevHallFrameTop").gameObject.GetComponent<AudioSource> ().Play ();
	}
}
