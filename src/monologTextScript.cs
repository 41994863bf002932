/*
 * Runs a gramophone and a talking figure. While the player's mainScript target names this object
 * and the player is within 2.2 units, the figure speaks one phrase at a time through say, which
 * plays a violin clip and animates the monologText TextMesh. Update adds up how long the player
 * keeps looking after each phrase. When that reaches the phrase's waiting time, nextPhrase starts
 * the next line; the seventh step reveals two tickets instead of speaking.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class monologTextScript : MonoBehaviour
{
	public float distance;
	public float startWatchingTime;
	public float watchTime;
	public bool watchedOnce = true;
	public bool watching;
	public System.Object target;
	public bool ableCount;
	public int numPhrase;
	public float waitingTime;
	public bool abortedAction;
	public bool firstPhrase = true;
	public bool ableHideTickets = false;
	public int phraseNum;
	
	public AudioClip[] violinSounds;
	public AudioClip gramaClip;
	public AudioClip endViolin;
	
	public void Start()
	{
		GameObject.Find("Gramophone").gameObject.GetComponent<AudioSource>().clip = gramaClip;
		GameObject.Find("Gramophone").gameObject.GetComponent<AudioSource>().volume = (float).05;
		GameObject.Find("Gramophone").gameObject.GetComponent<AudioSource>().spatialBlend = (float).6;
		GameObject.Find("Gramophone").gameObject.GetComponent<AudioSource>().Play();
	}
	
	public void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if (target != null && GameObject.Find((string)target).gameObject.name == this.gameObject.name && distance <= (float)2.2)
		{
			if (firstPhrase)
			{
				StartCoroutine(say("Greetings, dear visitor!", 3));
				firstPhrase = false;
			}
			else
			{
				// startWatchingTime is reset only on the first looking frame after say finishes or
				// after the player looks away, so looking time is measured from that frame.
				if (!watchedOnce)
				{
					startWatchingTime = Time.time;
				}

				watching = true;
				watchedOnce = true;
				abortedAction = false;
			}
		}
		else if (!abortedAction)
		{
			// Looking away keeps the time already watched. For example, a 3-second phrase watched
			// for 1 second leaves waitingTime at 2, and watchTime starts again from zero on the
			// next look. abortedAction makes this happen once per look-away.
			watching = false;
			watchedOnce = false;
			waitingTime = waitingTime - watchTime;
			watchTime = 0;
			abortedAction = true;
		}

		if (watching)
		{
			// watching is cleared straight away, so watchTime advances only on frames where the
			// gaze test above passed.
			watching = false;
			watchTime = Time.time - startWatchingTime;
		}

		// say sets ableCount after its two one-second waits and this block clears it, so each
		// finished phrase leads to one nextPhrase call.
		if (ableCount && watchTime >= waitingTime)
		{
			numPhrase = numPhrase + 1;
			nextPhrase(numPhrase);
			ableCount = false;
		}
	}
	
	public IEnumerator say(System.Object text, System.Object time)
	{
		// phraseNum counts calls to say, so the n-th phrase plays violinSounds[n-1]; the greeting
		// plus six numbered phrases use seven clips.
		phraseNum = phraseNum + 1;
		this.gameObject.GetComponent<AudioSource>().clip = violinSounds[phraseNum - 1];
		this.gameObject.GetComponent<AudioSource>().Play();
		GameObject.Find("monologText").gameObject.GetComponent<Animator>().Play("monologTextAnimation2");
		yield return new WaitForSeconds((float)1);
		((TextMesh) GameObject.Find("monologText").gameObject.GetComponent(typeof(TextMesh))).text = (string)RuntimeServices.Coerce(text, typeof(string));
		GameObject.Find("monologText").gameObject.GetComponent<Animator>().Play("monologTextAnimation");
		yield return new WaitForSeconds((float)1);
		watchedOnce = false;
		ableCount = true;
		watchTime = 0;
		// The time argument is the number of seconds of looking required before the next phrase.
		waitingTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(time);
	}
	
	public void nextPhrase(System.Object num)
	{
		// num arrives boxed, so Boo's EqualityOperator compares it with each step number; any
		// value above 7 matches nothing and does nothing.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 1))
		{
			StartCoroutine(say("Did you enjoy the movie?", 2));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 2))
		{
			StartCoroutine(say("Of course you did.", 2));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 3))
		{
			StartCoroutine(say("Main character faced with a\ndifficult decision, huh?", 3));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 4))
		{
			StartCoroutine(say("His dream or\nunexpected opportunity.", 3));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 5))
		{
			StartCoroutine(say("Actually that situation is\na bit similar to your\'s.", 3));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 6))
		{
			StartCoroutine(say("So what would you choose?\nDream or opportunity?", 3));
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(num, 7))
		{
			// The final step plays endViolin and the ticket animations instead of speech, and sets
			// ableHideTickets here and showAnimStarted on ticketCollider.
			this.gameObject.GetComponent<AudioSource>().clip = endViolin;
			this.gameObject.GetComponent<AudioSource>().Play();
			GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().Play("ticketShow");
			GameObject.Find("ticketExit").gameObject.GetComponent<Animator>().Play("ticketShow2");
			ableHideTickets = true;
			((ticketCollider) GameObject.Find("ticketCollider").gameObject.GetComponent(typeof(ticketCollider))).showAnimStarted = true;
		}
	}
}
