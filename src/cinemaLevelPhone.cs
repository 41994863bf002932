/*
 * Builds a phone number from values passed to input and shows it on phoneText. When it reads "517
 * - 2368", it plays a calling animation and dialogue, then moves the player. called blocks all
 * later input.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cinemaLevelPhone : MonoBehaviour
{
	public string phone;
	public TextMesh phoneText;
	public bool called;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual IEnumerator input(object variable)
	{
		if(!called)
		{
			if(phone.Length < 10)
			{
				phone += variable;
				// A separator follows the third character: "517" becomes "517 - " (6 characters),
				// and four more digits reach 10, which also stops appending.
				if(phone.Length == 3)
				{
					phone += " - ";
				}
				phoneText.text = phone;
			}
			
			// "cage" clears phone on the phoneCinema object's component, and phoneText then shows
			// this instance's phone.
			if(object.Equals(variable, "cage"))
			{
				(GameObject.Find("phoneCinema").gameObject.GetComponent<cinemaLevelPhone>()).phone = string.Empty;
				phoneText.text = phone;
			}
			
			if(phone == "517 - 2368")
			{
				// called is set before the first wait, so input arriving during the calling
				// sequence is ignored.
				called = true;
				phoneText.text = "Calling";
				yield return new WaitForSeconds(1);
				phoneText.text = "Calling.";
				yield return new WaitForSeconds(1);
				phoneText.text = "Calling..";
				yield return new WaitForSeconds(1);
				phoneText.text = "Calling...";
				yield return new WaitForSeconds(1);
				StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("*Romantic conversation*", 5));
				phoneText.text = string.Empty;
				yield return new WaitForSeconds(7);
				StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("I have to prepare for a date.", 4));
				yield return new WaitForSeconds(1);
				GameObject.Find("Player").gameObject.transform.position = new Vector3(-10.67f, -38.73f, 66.3f);
			}
		}
	}
}
