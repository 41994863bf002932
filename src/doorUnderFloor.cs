/*
 * Lets the player push a floor door open while standing in its trigger and holding Vertical, as
 * long as the holder's holderPull reports isHolding; a scraping sound fades in and out with the
 * movement. Each switch use calls sayEnd, which counts attempts. While the door has never opened,
 * the 20th and 40th counts each play a black-screen monologue through the player's mainScript.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class doorUnderFloor : MonoBehaviour
{
	public doorUnderFloor()
	{
		this.ableTick = true;
		this.zeroPos = true;
	}
	
	public bool ableUse;
	public bool isPushing;
	public GameObject holder;
	public float distance;
	public bool ableTick;
	public int closeTries;
	public bool zeroPos;
	public GameObject blackScreen;
	public bool firstSay;
	
	public void Start()
	{
		blackScreen = GameObject.Find("blackScreen").gameObject;
	}
	
	public void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		// Pushing starts only on a press inside the trigger, but it stops on any release, even
		// after the player has left the trigger.
		if (Input.GetButtonDown("Vertical") && ableUse)
		{
			isPushing = true;
		}
		if (Input.GetButtonUp("Vertical"))
		{
			isPushing = false;
		}
		// localRotation.y is a quaternion component, so 0.8 limits that component rather than an
		// angle; the door turns 3 degrees per second about Y until it passes the limit.
		if (isPushing && ((holderPull)holder.gameObject.GetComponent(typeof(holderPull))).isHolding && this.transform.localRotation.y < 0.8f)
		{
			// Volume rises by 0.05 per second up to about 0.2, which takes roughly 4 seconds from
			// silence; without pushing it falls ten times faster, at 0.5 per second.
			if (this.gameObject.GetComponent<AudioSource>().volume < 0.2f)
			{
				this.gameObject.GetComponent<AudioSource>().volume = this.gameObject.GetComponent<AudioSource>().volume + 0.05f * Time.deltaTime;
			}
			this.transform.Rotate(new Vector3(0, 3, 0) * Time.deltaTime);
		}
		else if(this.gameObject.GetComponent<AudioSource>().volume > 0)
		{
			this.gameObject.GetComponent<AudioSource>().volume = this.gameObject.GetComponent<AudioSource>().volume - 0.5f * Time.deltaTime;
		}
		// Nothing sets zeroPos back to true, so once the door opens past 0.1 neither monologue in
		// sayEnd can play.
		if (this.transform.localRotation.y > 0.1f)
		{
			zeroPos = false;
		}
	}
	
	public void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			ableUse = true;
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			ableUse = false;
		}
	}
	
	public IEnumerator sayEnd()
	{
		// Every call is counted, including calls made while a monologue is running.
		closeTries = closeTries + 1;
		// firstSay lets this monologue run once, starting on the 20th call or any later one; its
		// waits add up to 21.5 seconds before the screen is restored.
		if (closeTries >= 20 && zeroPos && !firstSay)
		{
			firstSay = true;
			yield return new WaitForSeconds((float).5);
			// The black image is shown, mainScript gets disableMovement(false), isText is set and
			// showBlackText is called; the last step of the block reverses the first three.
			blackScreen.GetComponent<UnityEngine.UI.Image>().enabled = true;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).isText = true;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("I think it\'s a metaphor.", 3);
			yield return new WaitForSeconds((float)4);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("You can spend your entire life\nsearching the answer.", 4);
			yield return new WaitForSeconds((float)5);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("But you won\'t find it.", 3);
			yield return new WaitForSeconds((float)4);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("It simply doesn\'t exist.", 3);
			yield return new WaitForSeconds((float)4);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("That\'s what the creator of\nthis room wanted to say.", 4);
			yield return new WaitForSeconds((float)4);
			blackScreen.GetComponent<UnityEngine.UI.Image>().enabled = false;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(true);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).isText = false;
		}
		// zeroPos serves as this monologue's run-once flag. Clearing it also stops the first
		// monologue from starting if it has not run yet. The sequence lasts 14.5 seconds.
		if (closeTries >= 40 && zeroPos)
		{
			zeroPos = false;
			yield return new WaitForSeconds((float).5);
			blackScreen.GetComponent<UnityEngine.UI.Image>().enabled = true;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).isText = true;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("If it were a game,\nI would restart it.", 4);
			yield return new WaitForSeconds((float)5);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("Because I\'ve already understood\nthe author\'s point.", 4);
			yield return new WaitForSeconds((float)5);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("And there is definitely no\nsecret ending behind this door.", 4);
			yield return new WaitForSeconds((float)4);
			blackScreen.GetComponent<UnityEngine.UI.Image>().enabled = false;
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(true);
			((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).isText = false;
		}
		yield break;
	}
}
