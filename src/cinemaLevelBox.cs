/*
 * Runs the shoe-cleaning task. Once ableAdvice is set from outside, looking at a child of
 * shoesMovie within 2 units shows a clean prompt, and pressing Interact destroys that object's
 * second material and counts it. Cleaned object names are stored so each one is counted once. At
 * ten, cleaning stops and backToShop returns the player and the hat to the state that allows
 * buying. waitIdea is a separate timed sequence that unlocks the change on menuAd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class cinemaLevelBox : MonoBehaviour
{
	public Text adviceText;
	/// <summary>
	/// Name of the object the player is looking at, copied from mainScript.target every frame and
	/// cast to string for each lookup.
	/// </summary>
	public object target;
	public float distance;
	public bool ableClean;
	public bool ableAdvice;
	public List<string> cleanedShoesArray;
	public int cleanedShoes;
	public GameObject book;
	
	public virtual void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		if(target != null && GameObject.Find((string)target).gameObject.transform.parent.ToString() == "shoesMovie (UnityEngine.Transform)" && !(distance > 2) && ableAdvice)
		{
			ableClean = true;
			adviceText.text = "E: CLEAN";
			adviceText.enabled = true;
		}
		else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || !(distance <= 2) 
		&& GameObject.Find((string)target).gameObject.transform.parent.ToString() == "shoesMovie (UnityEngine.Transform)")
		{
			// Because && binds tighter than ||, this runs when there is no target, or the target
			// lacks an attributes component, or the player is beyond 2 units from a shoesMovie
			// child.
			ableClean = false;
			adviceText.enabled = false;
		}
		
		// findSame compares against the stored names, so pressing again on an already cleaned shoe
		// neither destroys another material nor raises the count.
		if(Input.GetButtonDown("Interact") && ableClean && !findSame(cleanedShoesArray, target))
		{
			cleanedShoesArray.Add((string)target);
			Destroy(GameObject.Find((string)target).gameObject.GetComponent<Renderer>().materials[1]);
			cleanedShoes ++;
			if(cleanedShoes >= 10)
			{
				ableAdvice = false;
				ableClean = false;
				StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("Now I have enough money.", 3));
				// Invoke delays the move back by one second while the message starts.
				Invoke("backToShop", 1);
			}
		}
	}
	
	public virtual IEnumerator waitIdea()
	{
		// The waits total 8 + 3.5 + 2.5 = 14 seconds before menuAd's afterWait is set, which lets
		// its change prompt appear.
		yield return new WaitForSeconds(8);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("Not a single client!", 2.5f));
		yield return new WaitForSeconds(3.5f);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("I have to change something.", 2.5f));
		yield return new WaitForSeconds(2.5f);
		(GameObject.Find("menuAd").gameObject.GetComponent<cinemaLevelMenuAd>()).afterWait = true;
	}
	
	public virtual void backToShop()
	{
		Vector3 capPosition = GameObject.Find("Bowler_Cap").gameObject.transform.localPosition;
		// Only z of the cap's local position changes; x and y are kept.
		capPosition.z = 16.9f;
		GameObject.Find("Bowler_Cap").gameObject.transform.localPosition = capPosition;
		book.active = true;
		GameObject.Find("Player").gameObject.transform.position = new Vector3(-10.67f, -38.73f, 66.3f);
		(GameObject.Find("Bowler_Cap").gameObject.GetComponent<cinemaLevelHat>()).showMes = false;
		(GameObject.Find("Bowler_Cap").gameObject.GetComponent<cinemaLevelHat>()).state = 2;
		(GameObject.Find("Bowler_Cap").gameObject.GetComponent<cinemaLevelHat>()).money = true;
	}
	
	public virtual bool findSame(List<string> array, object target)
	{
		for(var i = 0; i < array.Count; i++)
		{
			print(array[i]);
			if(object.Equals(array[i], target))
			{
				return true;
			}
		}
		return false;
	}
}
