/*
 * Drives the AudioSource on this object as a ticking clock: Start sets pitch to 0.5, each
 * increasePitch adds 0.2 to pitch and 0.1 to volume, and startSound and stopSound play or halt it.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine.UI;

[Serializable]
public class clockSound : MonoBehaviour
{
	public virtual void  Start ()
	{
		gameObject.GetComponent<AudioSource>().pitch = 0.5f;
	}

	public virtual void  Update ()
	{
	}

	public virtual void  increasePitch ()
	{
		gameObject.GetComponent<AudioSource>().pitch = gameObject.GetComponent<AudioSource>().pitch + 0.2f;
		gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume + 0.1f;
	}

	public virtual void  startSound ()
	{
		gameObject.GetComponent<AudioSource>().Play();
	}

	public virtual void  stopSound ()
	{
		gameObject.GetComponent<AudioSource>().Stop();
	}

	public virtual void  Main ()
	{
	}
}
