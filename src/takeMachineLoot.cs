using UnityEngine;
using UnityEngine.UI;

public class takeMachineLoot : MonoBehaviour {
	public bool insert;
	public Text adviceText;
	public static bool allow;
	public bool allowTake1;
	public bool allowTake2;
	public static object target;
	public static object nowCollider,nowColliderChild;
	// Use this for initialization
	void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	void OnTriggerStay(Collider other){
		if(other.gameObject.name == "Player" && allow){
			// nowCollider is set just before the comparisons, so the name checks below hold and
			// the branch depends only on target.
			nowCollider = gameObject.name;
			if(object.Equals(gameObject.name, nowCollider) && object.Equals(target, "barFall")){//если игрок нацелен на pritch в конкретном автомате
				adviceText.text = "E: TAKE";
				adviceText.enabled = true;
				allowTake1 = true;
				allowTake2 = false;
			}else
			if(object.Equals(gameObject.name, nowCollider) && object.Equals(target, "bottleFall")){//если игрок нацелен на pritch в конкретном автомате
				adviceText.text = "E: TAKE";
				adviceText.enabled = true;
				allowTake1 = false;
				allowTake2 = true;
			}
			else{
				adviceText.enabled = false;
				allowTake1 = false;
				allowTake2 = false;
			}
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.name == "Player"){
			adviceText.enabled = false;
			allowTake1 = false;
			allowTake2 = false;
		}
	}
	void Update () {
		target = mainScript.target;
		// The trigger callbacks set allowTake1 and allowTake2 so that only one of them is true at
		// a time, so one press takes at most one item.
		if(Input.GetButtonDown("Interact")){
			if(allowTake1){
				Destroy(GameObject.Find("barFall").gameObject);
				GameObject.Find("takeVendingCollision").gameObject.GetComponent<AudioSource>().Play();
				Invoke("comment1", 0.45f);
			}
			if(allowTake2){
				Destroy(GameObject.Find("bottleFall").gameObject);
				GameObject.Find("takeVendingCollision").gameObject.GetComponent<AudioSource>().Play();
				Invoke("comment2", 0.45f);
			}
		}
	}
	public virtual void comment1 (){
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("It's OK.", 2.5f);
	}
	public virtual void comment2 (){
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("Unfortunately, it's not milk.", 2.5f);
	}
}
