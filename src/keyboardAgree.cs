/*
 * Each frame this measures the distance to the object named "Player" and checks whether
 * mainScript.target names this object. When the player is within 0.7 units and ableAgree is set,
 * it shows an "E: AGREE" prompt and arms allowPress. An Interact press while armed plays this
 * object's sound, clears ableAgree and advances lesson_num, which picks the FloppyDrive lesson
 * coroutine to start. Nothing here sets ableAgree back to true.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class keyboardAgree : MonoBehaviour
{
	public float distance;
	public Text adviceText;
	public object target;
	public bool ableAgree;
	public bool allowPress;
	public int lesson_num = 1;

	// Use this for initialization
	void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update()
	{
		distance = Vector3.Distance
		(
			GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position
		);
		target = mainScript.target;
		
		if(distance <= 0.7f && target != null && GameObject.Find((string)target).gameObject.name == this.gameObject.name && ableAgree == true)
		{
			adviceText.text = "E: AGREE";
			adviceText.enabled = true;
			allowPress = true;
		}
		else
		{
			// When another object is targeted, only allowPress is cleared, so that object's prompt
			// text is left alone.
			if(!object.Equals(target, this.gameObject.name))
			{
				allowPress = false;
			}
			else
			{
				if(!(GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null))
				{
					// Between 0.7 and 1.2 units nothing changes, so a player backing off from 0.6
					// to 1.0 keeps both the prompt and allowPress.
					if(!(distance <= 1.2f))
					{
						if(GameObject.Find((string)target).gameObject.name == this.gameObject.name)
						{
							adviceText.enabled = false;
							allowPress = false;
						}
					}
				}
				else
				{
					adviceText.enabled = false;
					allowPress = false;
				}
			}
		}

		if(Input.GetButtonDown("Interact") && allowPress == true)
		{
			adviceText.enabled = false;
			this.gameObject.GetComponent<AudioSource>().Play();
			ableAgree = false;
			// lesson_num starts at 1, so the first press gives 2 and starts lesson_2. Presses
			// after the third still raise the count but start no coroutine.
			lesson_num += 1;
			allowPress = false;
			
			if(lesson_num == 2)
			{
				StartCoroutine(GameObject.Find("FloppyDrive").gameObject.GetComponent<diskReader>().lesson_2());
			}
			
			if(lesson_num == 3)
			{
				StartCoroutine(GameObject.Find("FloppyDrive").gameObject.GetComponent<diskReader>().lesson_3());
			}
			
			if(lesson_num == 4)
			{
				StartCoroutine(GameObject.Find("FloppyDrive").gameObject.GetComponent<diskReader>().lesson_4());
			}
		}
	}
}
