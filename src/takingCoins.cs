/*
 * Lets the player pick up coins from a cup once. While the player stands in this trigger and aims
 * at its first child, the shared advice text shows a take prompt. Interact then destroys the Coins
 * object, plays the cup's sound and sets gotCoins on the vending machine.
 */
using UnityEngine;
using UnityEngine.UI;

public class takingCoins : MonoBehaviour {
	public bool taken;
	public Text adviceText;
	public object allow;
	public static object target;
	public static object nowCollider;
	public static object nowColliderChild;

	public void  Start (){
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	public void  OnTriggerStay ( Collider other  ){
		if(other.gameObject.name== "Player"&&!taken){
			nowCollider=this.gameObject.name;
			nowColliderChild=this.gameObject.transform.GetChild(0).gameObject.name;
			// nowCollider was just set to this name, so only the target test decides; all three
			// static fields are shared by every instance.
			if(object.Equals(this.gameObject.name, nowCollider)&&object.Equals(target, nowColliderChild)){
				adviceText.text="E: TAKE";
				allow=true;
				adviceText.enabled=true;
			}else{
				allow=false;
				adviceText.enabled=false;
			}
		}
	}

	public void  OnTriggerExit ( Collider other  ){
		if(other.gameObject.name== "Player"){
			adviceText.enabled=false;
			allow=false;
		}
	}

	public void  Update(){
		target=mainScript.target;
		// allow holds a boxed bool, so it is compared with Equals; before the first trigger frame
		// it is null, which counts as not allowed.
		if(Input.GetButtonDown("Interact")&&object.Equals(allow, true)&&!taken){
			Destroy(GameObject.Find("Coins").gameObject);
			GameObject.Find("cupWithCoins").gameObject.GetComponent<AudioSource>().Play();
			(GameObject.Find("VendingMachineCollision").gameObject.GetComponent(typeof(VendingMachine)) as VendingMachine).gotCoins=true;
			taken=true;
			adviceText.enabled=false;
		}
	}
}
