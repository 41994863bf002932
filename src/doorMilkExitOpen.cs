/*
 * Shows an "E: OPEN" prompt while the player is targeting this door from within 1.4 units.
 * Pressing Interact slides the door along its x axis until its local x reaches -0.78. After that
 * the door cannot be reopened from the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class doorMilkExitOpen : MonoBehaviour
{
	public bool open;
	public Text adviceText;
	public object target;
	public float distance;
	public bool ableOpen;
	public bool opened;
	public void Start()
	{
		adviceText= GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	public void Update()
	{
		distance = Vector3.Distance (GameObject.Find ("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// mainScript.target holds an object name, so the door is compared by its name. Once opened
		// is set, this branch no longer shows the prompt.
		if (object.Equals(target, gameObject.name) && distance <= 1.4f && !opened)
		{
			ableOpen = true;
			adviceText.text = "E: OPEN"; 
			adviceText.enabled = true;
		}
		else if (target == null || GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null || distance > 1.4f && object.Equals(target, gameObject.name))
		{
			ableOpen = false;
			adviceText.enabled = false;
		}
		if (Input.GetButtonDown ("Interact") && ableOpen == true && opened == false)
		{
			opened = true;
			open = true;
			gameObject.GetComponent<AudioSource>().Play();
		}
		if (open == true) {
			// The door moves at 1.75 units per second. A door starting at local x 0 reaches -0.78
			// after about 0.45 s, and the next frame clears open.
			if (transform.localPosition.x > -0.78f)
			{
				transform.Translate(new Vector3(-1.75f*Time.deltaTime, 0, 0));
			}
			else if (transform.localPosition.x <= 0.78f)
			{
				open = false;
			}
		}
	
	}
	/// <summary>
	/// Starts the same slide as the prompt does, but does not set opened.
	/// </summary>
	public  void openDoor()
	{
		open = true;
		GetComponent<AudioSource> ().Play();
	}
}
