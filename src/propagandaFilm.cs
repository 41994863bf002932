/*
 * callSkip lowers the film's volume by 0.05 every 0.05 seconds, about one second from full volume,
 * then stops the sound and turns the screen black.
 */
using UnityEngine;
using System.Collections;

public class propagandaFilm : MonoBehaviour {
	public IEnumerator callSkip(){
		while(gameObject.GetComponent<AudioSource>().volume > 0){
			gameObject.GetComponent<AudioSource>().volume -= 0.05f;
			yield return new WaitForSeconds(0.05f);
		}
		gameObject.GetComponent<AudioSource>().Stop();
		gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.black);
	}
}
