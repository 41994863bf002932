/*
 * Lets the player take one of two tickets, milk or exit, each run by its own takeTicket. When this
 * ticket is mainScript's target, the player is within 1.5 units and ableBuy has been set from
 * outside, Interact does four things: it loads a scene additively, switches the sign texture,
 * clears the other ticket's ableBuy and plays that ticket's reverse animation. hideMesh then hides
 * this ticket, opens the ticket door, stops the gramophone and destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class takeTicket : MonoBehaviour {
	public float distance;
	public bool isMilkTicket;
	public Text adviceText;
	public object target;
	public bool ableBuy;
	public bool ableTake;
	public GameObject defaultSign;
	public Texture milkTexture;
	public Texture exitTexture;
	public GameObject ticketCollider;

	public void  Start (){
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	public void  Update (){
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position,this.gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, this.gameObject.name) && distance <=1.5f && ableBuy == true){
			ableTake=true;
			adviceText.text="E: TAKE";
			adviceText.enabled=true;
		}else if(target == null || GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null || distance >1.5f && object.Equals(target, this.gameObject.name)){
			ableTake=false;
			adviceText.enabled=false;
		}
		// Aiming at anything else revokes taking but leaves the shared prompt alone for whatever
		// is targeted.
		if(!object.Equals(target, this.gameObject.name))
			ableTake=false;
		if(Input.GetButtonDown("Interact")&&ableTake==true){
			if(isMilkTicket == true){
				SceneManager.LoadSceneAsync(8,LoadSceneMode.Additive);
				defaultSign.gameObject.GetComponent<Renderer>().material.mainTexture=milkTexture;
				(GameObject.Find("ticketExit").gameObject.GetComponent(typeof(takeTicket)) as takeTicket).ableBuy=false;
				GameObject.Find("ticketExit").gameObject.GetComponent<Animator>().Play("ticketShow2Reverse");
			}else{
				SceneManager.LoadSceneAsync(7,LoadSceneMode.Additive);
				defaultSign.gameObject.GetComponent<Renderer>().material.mainTexture=exitTexture;
				(GameObject.Find("ticketMilk").gameObject.GetComponent(typeof(takeTicket)) as takeTicket).ableBuy=false;
				GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().Play("ticketShowReverse");
			}
			StartCoroutine(hideMesh());
			// Cleared at once so the frames before hideMesh destroys the object cannot trigger a
			// second take.
			ableTake=false;
			Destroy(this.ticketCollider);
		}
	}

	public IEnumerator  hideMesh (){
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled=false;
		this.gameObject.GetComponent<AudioSource>().Play();
		// The two waits add up to 1.5 seconds between the pickup sound starting and the door
		// opening.
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(1);
		(GameObject.Find("doorTicket").gameObject.GetComponent(typeof(doorScript)) as doorScript).open();
		GameObject.Find("Gramophone").gameObject.GetComponent<AudioSource>().Stop();
		Destroy(this.gameObject);
	}
}
