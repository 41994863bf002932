/*
 * Handles the keys for the second-floor door; nothing responds until that door's shownMes flag is
 * set. If the save entry start_keys is yes, Start runs take() at once, moves the keys and sets
 * shownMes and preLoad. Otherwise take() runs when the player, inside this trigger and aiming at
 * its first child, presses Interact. In both cases Interact destroys keysFirstFloor, sets gotKeys
 * on the door and plays its sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class takingKeys : MonoBehaviour {
	public bool taken;
	public Text adviceText;
	public object allow;
	public static object target;
	public static object nowCollider;
	public static object nowColliderChild;
	public bool preLoad;

	public void  Start (){
		 // Only logs the save system's isOneEnding result.
		 print( (GameObject.Find("Player").gameObject.GetComponent(typeof(saveSystem)) as saveSystem).isOneEnding()   );
		if((GameObject.Find("Player").gameObject.GetComponent(typeof(saveSystem)) as saveSystem).read("start_keys")=="yes"){
			take();
			Vector3 localPos = this.gameObject.transform.localPosition;
			localPos.x = 0.55f;
			this.gameObject.transform.localPosition = localPos;
			(GameObject.Find("doorSecondFloorActiveCollision").gameObject.GetComponent(typeof(secondFloorDoor)) as secondFloorDoor).shownMes=true;
			preLoad=true;
		}
	}

	public void  OnTriggerStay ( Collider other  ){
		if(other.gameObject.name== "Player"&&!taken&&(GameObject.Find("doorSecondFloorActiveCollision").gameObject.GetComponent(typeof(secondFloorDoor)) as secondFloorDoor).shownMes){
			nowCollider=this.gameObject.name;
			nowColliderChild=this.gameObject.transform.GetChild(0).gameObject.name;
			// The name test always passes because nowCollider was just set from this object's
			// name; the target test against the first child decides.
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
		if(Input.GetButtonDown("Interact")&&object.Equals(allow, true)&&!taken&&(GameObject.Find("doorSecondFloorActiveCollision").gameObject.GetComponent(typeof(secondFloorDoor)) as secondFloorDoor).shownMes){
			// preLoad means Start already ran take(), so the additive scene and the object
			// removals are not repeated.
			if(!preLoad) take();
			Destroy(GameObject.Find("keysFirstFloor").gameObject);
			(GameObject.Find("doorSecondFloorActiveCollision").gameObject.GetComponent(typeof(secondFloorDoor)) as secondFloorDoor).gotKeys=true;
			GameObject.Find("doorWithKeysCollision").gameObject.GetComponent<AudioSource>().Play();
			taken=true;
			adviceText.enabled=false;
		}
	}

	/// <summary>
	/// Reshapes the level in place. It loads scene 3 additively and destroys deleteCoridors and
	/// blackSpace, which must exist. It hides the empty door plate and moves teleportedCoridor to
	/// local x 29.202 and doorEmptyOpen to x 0, keeping their y and z.
	/// </summary>
	public void  take (){
		SceneManager.LoadSceneAsync(3,LoadSceneMode.Additive);
		Destroy(GameObject.Find("deleteCoridors").gameObject);
		Destroy(GameObject.Find("blackSpace").gameObject);
		GameObject.Find("emptyDoorPlate").gameObject.GetComponent<Renderer>().enabled = false;
		Vector3 localPos = GameObject.Find("teleportedCoridor").gameObject.transform.localPosition;
		localPos.x = 29.202f;
		GameObject.Find("teleportedCoridor").gameObject.transform.localPosition = localPos;
		Vector3 doorPos =GameObject.Find("doorEmptyOpen").gameObject.transform.localPosition;
		doorPos.x = 0;
		GameObject.Find("doorEmptyOpen").gameObject.transform.localPosition=doorPos;
	}

}
