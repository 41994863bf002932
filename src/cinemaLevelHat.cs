/*
 * Drives the hat purchase through a float state. In state 1 without money, noMoney moves the
 * player and starts the box's waitIdea. The box later sets state 2 and money. State 2 plays
 * hatArguments, which ends at 3, and state 3 plays hatBought, which loads scene 6 additively and
 * starts outMovie. Fractional values such as 0.5 and 2.5 match no prompt or purchase branch, so
 * input is locked while a coroutine runs, and showMes hides the prompt meanwhile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public partial class cinemaLevelHat : MonoBehaviour
{
	public Text adviceText;
	public object target;
	public float distance;
	public bool ableBuy;
	public bool money;
	public bool showMes = false;
	/// <summary>
	/// Values 1, 2 and 3 pick the prompt text and the action; coroutines set 0.5, 2.5 and 4 to
	/// block both.
	/// </summary>
	public float state = 1;
	public AudioClip oldBackground;
	public Camera cinemaCamera;
	public Camera playerCamera;
	public MovieTexture tfw;
	public GameObject movieLevel;
	public GameObject wallObject;
	public GameObject lightHall;
	
	public virtual void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		playerCamera = Camera.main;
	}
	
	
	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The prompt needs this hat itself to be targeted within 1 unit while no message sequence
		// is running.
		if(object.Equals(target, gameObject.name) && !(distance > 1) && !showMes)
		{
			ableBuy = true;
			if(state == 1)
			{
				adviceText.text = "E: BUY GENTLEMAN\'S HAT";
			}
			else if(state == 2)
			{
				adviceText.text = "E: BUY GENTLEMAN\'S HAT?";
			}
			else if(state == 3)
			{
				adviceText.text = "E: BUY GENTLEMAN\'S HAT!";
			}
			adviceText.enabled = true;
		}
		else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || !(distance <= 1) && object.Equals(target, gameObject.name))
		{
			// With && binding before ||, the prompt hides when there is no target, the target
			// lacks attributes, or this hat is targeted from more than 1 unit away.
			ableBuy = false;
			adviceText.enabled = false;
		}
		
		// StartCoroutine runs each coroutine synchronously up to its first yield, so the state
		// changes before the next check. For example, hatArguments sets 2.5 at once, and one press
		// cannot then also meet the state 3 check.
		if(Input.GetButtonDown("Interact"))
		{
			if(ableBuy && !money && state == 1)
			{
				StartCoroutine(noMoney());
			}
			
			if(ableBuy && money && state == 2)
			{
				StartCoroutine(hatArguments());
			}
			
			if(ableBuy && money && state == 3)
			{
				StartCoroutine(hatBought());
			}
		}
	}
	
	public virtual IEnumerator noMoney()
	{
		// Leaving state 1 for 0.5 means this sequence runs only once.
		state = 0.5f;
		showMes = true;
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("It costs 50 bucks!", 2));
		yield return new WaitForSeconds(3);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("I need to make money somehow.", 4));
		yield return new WaitForSeconds(1);
		// The player is moved one second into the second message.
		GameObject.Find("Player").gameObject.transform.position = new Vector3(-8.2f, -39, 63.7f);
		yield return new WaitForSeconds(3);
		StartCoroutine((GameObject.Find("cleaningBox").gameObject.GetComponent<cinemaLevelBox>()).waitIdea());
	}
	
	public virtual IEnumerator hatArguments()
	{
		state = 2.5f;
		showMes = true;
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("I can\'t go on a date without\na gentleman\'s hat!", 4));
		yield return new WaitForSeconds(4);
		// After the 4-second message, state 3 makes the next Interact buy the hat.
		state = 3;
		showMes = false;
	}
	
	public virtual IEnumerator hatBought()
	{
		showMes = true;
		state = 4;
		GameObject.Find("Player").gameObject.transform.position = new Vector3(8.38f, -40.3f, 64.25f);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("Finally, I am ready!", 2.5f));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("I was dreaming about this meeting for so long...", 4));
		yield return new WaitForSeconds(4);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("If  that\'s not love then what is it?", 4));
		yield return new WaitForSeconds(4);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("But what if i would regret my choice?", 4));
		yield return new WaitForSeconds(4);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("Maybe I missed something important? ", 3));
		yield return new WaitForSeconds(1);
		GameObject.Find("Player").gameObject.transform.position = new Vector3(15.43f, -40.3f, 44.56f);
		yield return new WaitForSeconds(2);
		showMes = false;
		Destroy(lightHall);
		// Additive loading keeps this scene loaded alongside scene index 6.
		SceneManager.LoadSceneAsync(6, LoadSceneMode.Additive);
		GameObject.Find("mainLight").gameObject.active = false;
		StartCoroutine(outMovie());
	}
}
