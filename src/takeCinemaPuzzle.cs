/*
 * One wearable item, a tie or a helmet, hanging on a holder in the cinema puzzle. When the player
 * targets it within 2 units and presses Interact, the item hides and cinemaDoorPuzzle.playerWear
 * is set to its kind. The kind comes from the target name matching the parent holder's name plus
 * "_tie" or "_helmet". If the player already wore the other kind, that item reappears on this
 * holder, so the two swap. target is static, so all instances share the value copied from
 * mainScript.target each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class takeCinemaPuzzle : MonoBehaviour {
	public bool taken;
	public Text adviceText;
	public object ableTake;
	public static object target;
	public float distance;
	//holders
	public GameObject Holder1_helmet;
	public GameObject Holder2_helmet;
	public GameObject Holder1_tie;
	public GameObject Holder2_tie;
	// Use this for initialization
	void Start () {
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		target = mainScript.target;
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		// The show threshold of 2 is above the hide threshold of 1.6, so the first branch wins in
		// between and the prompt in effect hides only beyond 2.
		if(object.Equals(target, gameObject.name) && distance <= 2){
			adviceText.text = "E: TAKE";
			adviceText.enabled = true;
			ableTake = true;
		}else if(target == null || (GameObject.Find((string)target).gameObject.GetComponent<attributes>()==null) || ((distance > 1.6f) && object.Equals(target, gameObject.name))){
			ableTake = false;
			adviceText.enabled = false;
		}
		// ableTake holds a boxed bool, so object.Equals compares the values; it is null until
		// first set, which counts as not true.
		if(Input.GetButtonDown("Interact") && object.Equals(ableTake, true)){
			if(object.Equals(target, gameObject.transform.parent.gameObject.name + "_tie")){
				GameObject.Find(gameObject.name).gameObject.active = false;
				if(GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear == "helmet"){//если игрок надевал до этого другую вещь
					// The returned item goes onto the same holder this one hung on, chosen by the
					// parent's name.
					if(gameObject.transform.parent.gameObject.name == "Holder1"){
						Holder1_helmet.active = true;
					}
					if(gameObject.transform.parent.gameObject.name == "Holder2"){
						Holder2_helmet.active = true;
					}
				}
				// playerWear is the shared state that takeEmptyCinemaPuzzle reads when the item is
				// put back.
				GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = "tie";
				GameObject.Find("showerHolder1").gameObject.GetComponent<AudioSource>().Play();
			}
			if(object.Equals(target, gameObject.transform.parent.gameObject.name + "_helmet")){
				GameObject.Find(gameObject.name).gameObject.active = false;
				if(GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear == "tie"){//если игрок надевал до этого другую вещь
					if(gameObject.transform.parent.gameObject.name == "Holder1"){
						Holder1_tie.active = true;
					}
					if(gameObject.transform.parent.gameObject.name == "Holder2"){
						Holder2_tie.active = true;
					}
				}
				GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = "helmet";
				GameObject.Find("showerHolder1").gameObject.GetComponent<AudioSource>().Play();
			}
			adviceText.enabled = false;
		}
	}
}
