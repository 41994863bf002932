/*
 * Has the plane planeWelcomesPlayer welcome the player on the first entry into this trigger;
 * welcomed blocks any repeats.
 */
using UnityEngine;

public class welcomeTrigger : MonoBehaviour {
	public bool welcomed;
	
	public void  Start (){
		
	}
	
	public void  Update (){
		
	}
	
	public void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.name== "Player" && welcomed == false){
			(GameObject.Find("planeWelcomesPlayer").gameObject.GetComponent(typeof(PlaneWW2)) as PlaneWW2).welcome();
			welcomed=true;
		}
	}
}
