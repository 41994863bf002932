/*
 * Runs a two-press book purchase within 1 unit of the book. The first Interact shows a 4-second
 * thought and moves state from 1 to 2. The second runs a timed sequence of retro texts that moves
 * the Player twice, destroys lightHall, loads scene 6 additively and starts outMovie on
 * cinemaLevelHat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class cinemaLevelBook : MonoBehaviour 
{
	public Text adviceText;
	//attributes
	public object target;
	public float distance;
	public bool ableBuy;
	public bool showMes;
	/// <summary>
	/// Purchase step: 1 and 2 pick the prompt and action, while 1.5 and 3 mean a step is running or
	/// done, so Interact does nothing.
	/// </summary>
	public float state = 1;
	public AudioClip oldBackground;
	//object's objectsS
	public GameObject wallObject;
	public GameObject lightHall;
	

	public virtual void  Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	public virtual void  Update () 
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// showMes hides the prompt while a coroutine's messages are showing.
		if(object.Equals(target, gameObject.name) && distance <= 1 && showMes == false)
		{
			ableBuy = true;
			if(state == 1)
			adviceText.text = "E: BUY USEFUL BOOK?";
			else if(state == 2)
			adviceText.text = "E: BUY USEFUL BOOK!";
			adviceText.enabled = true;
		}else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || distance > 1 && object.Equals(target, gameObject.name))
		{
			ableBuy = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact"))
		{
			if(ableBuy && state == 1)
			StartCoroutine(bookArguments());
			if(ableBuy && state == 2)
			StartCoroutine(bookBought());
		}
	}

	public virtual IEnumerator  bookArguments ()
	{
		// The value 1.5 fails both Interact checks while the message shows, so repeat presses
		// cannot start a second coroutine.
		state = 1.5f;
		showMes = true;
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("It's a very rare book!\nThat may be my key to success.", 4));
		yield return new WaitForSeconds(4);
		state = 2;
		showMes = false;
	}

	public virtual IEnumerator  bookBought ()
	{
		// Setting 3 at once makes the purchase one-shot.
		state = 3;
		showMes = true;
		GameObject.Find("Player").gameObject.transform.position = new Vector3(8.38f, -40.3f, 64.25f);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("I believe in myself!", 2.5f));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("With this book i could build my future on my own.", 4));
		yield return new WaitForSeconds(4);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("But maybe I missed something important?", 4));
		yield return new WaitForSeconds(4);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("Maybe my wish would make me more happy\nthan being successful?", 5));
		yield return new WaitForSeconds(5);
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().showRetroText("One single choice could completely change the whole life.", 4));
		// Waits only 2 of the message's 4 seconds before moving the Player, so the second move
		// happens while the last text is still showing.
		yield return new WaitForSeconds(2);
		GameObject.Find("Player").gameObject.transform.position = new Vector3(15.43f, -40.3f, 44.560f);
		yield return new WaitForSeconds(2);
		showMes = false;
		Destroy(lightHall);
		// Additive loading keeps the current scene while scene 6 streams in.
		SceneManager.LoadSceneAsync(6, LoadSceneMode.Additive);
		GameObject.Find("mainLight").gameObject.active = false;
		StartCoroutine(GameObject.Find("Bowler_Cap").gameObject.GetComponent<cinemaLevelHat>().outMovie());
	}

}
