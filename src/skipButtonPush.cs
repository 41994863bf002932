/*
 * A skip button: when the player targets its collider within useDistance and presses Interact, it
 * plays its animation and sound and starts propagandaFilm's callSkip coroutine on
 * screenPropaganda. In Start it destroys its whole parent object if the save system holds "yes"
 * for both med_root_girl and med_root_milk.
 */
using UnityEngine;
using UnityEngine.UI;

public class skipButtonPush : MonoBehaviour {
	public Collider targetObj;
	public float distance;
	public float useDistance;
	public bool allowUse;
	public bool nowAbleUse = true;
	public bool used;
	public Text adviceText;
	// Use this for initialization
	void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		if(GameObject.Find("Player").gameObject.GetComponent<saveSystem>().read("med_root_girl") == "yes" && GameObject.Find("Player").gameObject.GetComponent<saveSystem>().read("med_root_milk") == "yes"){
			Destroy(gameObject.transform.parent.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		targetObj = (Collider)GameObject.Find("Player").gameObject.GetComponent<mainScript>().targetObj;
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		// nowAbleUse gates the prompt; it starts true and nothing here changes it.
		if(targetObj == gameObject.GetComponent<Collider>() && distance <= useDistance && nowAbleUse){
			adviceText.text = "E: SKIP";
			adviceText.enabled = true;
			allowUse = true;
		}else if(targetObj == null || (targetObj.GetComponent<attributes>()==null) || ((distance > useDistance) && targetObj == gameObject.GetComponent<Collider>())){
			adviceText.enabled = false;
		}
		// This check is separate from the hide branch, so allowUse drops whenever the target moves
		// elsewhere, even while the prompt is still shown.
		if(targetObj != gameObject.GetComponent<Collider>()){
			allowUse = false;
		}
		if(Input.GetButtonDown("Interact") && allowUse && used == false){
			adviceText.enabled = false;
			use();
		}
	}
	public virtual void use(){
		allowUse = false;
		gameObject.GetComponent<Animator>().Play("skipButton");
		// used is flipped rather than set, but Update only calls use while used is false.
		used = !used;
		gameObject.GetComponent<AudioSource>().Play();
		StartCoroutine(GameObject.Find("screenPropaganda").gameObject.GetComponent<propagandaFilm>().callSkip());
	}
}
