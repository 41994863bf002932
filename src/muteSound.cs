/*
 * Provides muteMusic, a coroutine that lowers this object's AudioSource volume by 0.01 every 0.1 s
 * until it is no longer above zero, so a volume of 1 fades in about 10 s.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class muteSound : MonoBehaviour {

	public void Start () {
		
	}
	
	public void Update () {
		
	}
	
	public IEnumerator muteMusic() {
	while (this.gameObject.GetComponent<AudioSource>().volume>0) { 
        yield return new WaitForSeconds(0.1f); 
        this.gameObject.GetComponent<AudioSource>().volume = this.gameObject.GetComponent<AudioSource>().volume - 0.01f; 
    } 
}
}
