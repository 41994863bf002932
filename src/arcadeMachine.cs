/*
 * Plays the attached AudioSource again after each random wait of 10 to 29 whole seconds, for as
 * long as the object exists.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class arcadeMachine : MonoBehaviour
{
	
	public IEnumerator Start()
	{
		while (true)
		{
			yield return new WaitForSeconds((float)UnityEngine.Random.Range(10, 30));
			playMusic();
		}
	}
	
	public void Update()
	{
	}
	
	public void playMusic()
	{
		this.gameObject.GetComponent<AudioSource>().Play();
	}
}
