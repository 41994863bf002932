/*
 * Shows both tickets while the player is inside this trigger and hides them on exit, only while
 * ticketMan's monologTextScript allows it; that flag is copied every frame. Each switch starts the
 * opposite animation from the mirrored point of ticketMilk's current time, so an interrupted show
 * or hide turns around without jumping. ticketExit is driven with the same offset.
 */
using UnityEngine;

public class ticketCollider : MonoBehaviour {
	public bool ableHideTickets;
	public bool showAnimStarted;
	public bool startFromZero;
	public float startPoint;

	public void  Start (){
		ableHideTickets=(GameObject.Find("ticketMan").gameObject.GetComponent(typeof(monologTextScript)) as monologTextScript).ableHideTickets;
	}
	
	public void  Update (){
		ableHideTickets=(GameObject.Find("ticketMan").gameObject.GetComponent(typeof(monologTextScript)) as monologTextScript).ableHideTickets;
		if(showAnimStarted==true){
			if(GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ticketShow")==true){
				// Once the show clip is 99% done, startFromZero makes the next exit start the
				// reverse from its beginning.
				if(GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime>=0.99f){
					startFromZero=true;
					showAnimStarted=false;
				}
			}
		}
	}
	
	public void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.name== "Player" && ableHideTickets == true){
			startPoint = GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
			if(startPoint > 1)startPoint=1;
			// Example: if the reverse is at normalized time 0.3 when the player re-enters, the
			// show starts at 0.7. Times past 1 are clamped, so a finished reverse restarts the
			// show at 0.
			GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().Play("ticketShow", 0 , 1-startPoint);
			GameObject.Find("ticketExit").gameObject.GetComponent<Animator>().Play("ticketShow2", 0 , 1-startPoint);
			showAnimStarted=true;
		}
		
	}
	
	public void  OnTriggerExit ( Collider other  ){
		if(other.gameObject.name== "Player" && ableHideTickets == true){
			showAnimStarted=false;
			startPoint = GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
			if(startFromZero==true) startPoint = 1;
			if(startPoint > 1)startPoint=1;
			GameObject.Find("ticketMilk").gameObject.GetComponent<Animator>().Play("ticketShowReverse", 0 , 1-startPoint);
			GameObject.Find("ticketExit").gameObject.GetComponent<Animator>().Play("ticketShow2Reverse", 0 , 1-startPoint);
			startFromZero=false;
		}
	}
}
