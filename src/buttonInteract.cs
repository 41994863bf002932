/*
 * Makes a group of scene switches usable. When the player's mainScript reports this collider as
 * its target within useDistance, an "E: USE" hint appears, and Interact starts use and the Door2
 * sayEnd coroutine. use toggles the switch, either by animation or by red emission for a light,
 * then toggles zero to two random switches from the shared fakesButtons list. nowAbleUse locks
 * each switch for one second.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class buttonInteract : MonoBehaviour
{
	public buttonInteract()
	{
		this.nowAbleUse = true;
	}
	
	public bool isLight;
	public Collider targetObj;
	public float distance;
	public float useDistance;
	public bool allowUse;
	public bool nowAbleUse;
	public bool used;
	public Text adviceText;
	public Material newMat;
	public GameObject[] switchers;
	
	public void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		switchers = ((switcherList) GameObject.Find("fakesButtons").gameObject.GetComponent(typeof(switcherList))).switchers;
		if (isLight)
		{
			newMat = new Material(this.gameObject.GetComponent<MeshRenderer>().material);
			this.gameObject.GetComponent<MeshRenderer>().material = newMat;
			newMat.SetColor("_EmissionColor", Color.black);
		}
	}
	
	public void Update()
	{
		if (!isLight)
		{
			targetObj = (Collider)((mainScript) GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).targetObj;
			distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
			if (targetObj == this.gameObject.GetComponent<Collider>() && distance <= useDistance && nowAbleUse)
			{
				adviceText.text = "E: USE";
				adviceText.enabled = true;
				allowUse = true;
			}
			else
			{
				// The hint is hidden only when nothing is targeted, the target has no attributes
				// component, or this switch is targeted but out of range, so a hint shown by
				// another object is left alone.
				if (targetObj == null || ((attributes) targetObj.GetComponent(typeof(attributes))) == null || distance > useDistance && targetObj == this.gameObject.GetComponent<Collider>())
				{
					adviceText.enabled = false;
				}
			}

			if (targetObj != this.gameObject.GetComponent<Collider>())
			{
				allowUse = false;
			}

			if (Input.GetButtonDown("Interact") && allowUse)
			{
				adviceText.enabled = false;
				StartCoroutine(use());
				StartCoroutine(((doorUnderFloor) GameObject.Find("Door2").gameObject.GetComponent(typeof(doorUnderFloor))).sayEnd());
			}
		}
	}
	
	public IEnumerator use()
	{
		allowUse = false;
		if (nowAbleUse)
		{
			nowAbleUse = false;
			System.Int32 startPoint = default(System.Int32);
			if (!isLight)
			{
				if (!used)
				{
					this.gameObject.GetComponent<Animator>().SetFloat("mult", (float)1);
					startPoint = 0;
				}
				else
				{
					this.gameObject.GetComponent<Animator>().SetFloat("mult", (float) - 1);
					startPoint = 1;
				}

				// The same clip plays forward from normalized time 0 or backward from 1, since
				// mult is 1 or -1, so one animation both switches on and off.
				this.gameObject.GetComponent<Animator>().Play("use", 0, (float)startPoint);
			}
			else if (!used)
			{
				newMat.SetColor("_EmissionColor", Color.red);
			}
			else { newMat.SetColor("_EmissionColor", Color.black); }

			randomUse();
			used = !used;
			this.gameObject.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds((float)1);
			nowAbleUse = true;
		}
	}
	
	public void randomUse()
	{
		System.Int32 numToUse = default(System.Int32);
		// With int arguments the maximum is excluded, so 0, 1 or 2 picks are made. A pick landing
		// on this switch is skipped rather than redrawn. A switch picked twice toggles only once,
		// because its first use clears nowAbleUse before the second call runs.
		System.Int32 numUses = UnityEngine.Random.Range(0, 3);
		for (int i = 0; i < numUses; i++)
		{
			numToUse = UnityEngine.Random.Range(0, switchers.Length);
			if (switchers[numToUse].gameObject != this.gameObject)
			{
				StartCoroutine(((buttonInteract) switchers[numToUse].gameObject.GetComponent(typeof(buttonInteract))).use());
			}
		}
	}
}
