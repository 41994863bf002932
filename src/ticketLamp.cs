/*
 * Blinks the lamp's emission between black and orange, one second each, for as long as the object
 * lives. isStartAble picks the phase: lit first when true, dark first when false, so lamps with
 * opposite flags alternate.
 */
using UnityEngine;
using System.Collections;

public class ticketLamp : MonoBehaviour {
	public bool isStartAble;
	
	public IEnumerator  Start (){
		if(!isStartAble){
			while(true){
				GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
				yield return new WaitForSeconds(1);
				GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1,0.5f,0,1));
				yield return new WaitForSeconds(1);
			}
		}else{
			while(true){
				GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1,0.5f,0,1));
				yield return new WaitForSeconds(1);
				GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
				yield return new WaitForSeconds(1);
			}
		}
	}
	
	public void  Update (){
		
	}
}
