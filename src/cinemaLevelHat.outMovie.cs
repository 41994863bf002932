/*
 * Shows the movie texture tfw on screenCinema through the cinema camera and plays its audio at
 * full volume. It waits the length of that audio, then switches back: the camera goes off, the
 * wall on, the old background music is played with 0.2 and the movie level is turned off.
 */
using UnityEngine;
using System.Collections;

public partial class cinemaLevelHat
{
	public virtual IEnumerator outMovie()
	{
		cinemaCamera.gameObject.SetActive(true);
		GameObject.Find("screenCinema").gameObject.GetComponent<Renderer>().material.mainTexture = tfw;
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().clip = tfw.audioClip;
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().volume = 1;
		tfw.Play();
		GameObject.Find("screenCinema").gameObject.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(tfw.audioClip.length);
		cinemaCamera.gameObject.SetActive(false);
		wallObject.active = true;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().playBgMusic(oldBackground, 0.2f);
		movieLevel.active = false;
	}
}
