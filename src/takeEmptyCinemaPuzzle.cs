/*
 * An empty holder spot in the cinema puzzle where the player puts back the item they wear. Each
 * frame it checks whether its holder already shows a helmet or a tie; the Holder1 flag picks
 * Holder1 or Holder2. It offers "E: PUT" only when the holder is empty and the player targets the
 * spot within 2 units. On Interact it activates the matching item on showerHolder1 or
 * showerHolder2, chosen by the target name and cinemaDoorPuzzle.playerWear, and clears playerWear
 * to an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class takeEmptyCinemaPuzzle : MonoBehaviour {

	public object target;
	public float distance;
	//holders
	public GameObject Holder1_helmet;
	public GameObject Holder2_helmet;
	public GameObject Holder1_tie;
	public GameObject Holder2_tie;
	public Text adviceText;
	public object ableTake;
	public bool showAdvise = true;
	public bool Holder1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		target = mainScript.target;
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		// Holder1 false means this spot belongs to Holder2; both branches work out showAdvise
		// again on every frame.
		if(Holder1){
			if(Holder1_helmet.active || Holder1_tie.active){
				showAdvise = false;
			}else{
				showAdvise = true;
			}
		}
		if(!Holder1){
			if(Holder2_helmet.active || Holder2_tie.active){
				showAdvise = false;
			}else{
				showAdvise = true;
			}
		}
		if(object.Equals(target, gameObject.name) && distance <= 2 && showAdvise){
			adviceText.text = "E: PUT";
			adviceText.enabled = true;
			ableTake = true;
		}else if(target == null || (GameObject.Find((string)target).gameObject.GetComponent<attributes>()==null) || ((distance > 1.6f) && object.Equals(target, gameObject.name))){
			ableTake = false;
			adviceText.enabled = false;
		}
		if(Input.GetButtonDown("Interact")){
			if(object.Equals(target, gameObject.name) && object.Equals(ableTake, true)){
				// The helmet check runs before the tie check, and playerWear can't be both, so one
				// press places at most one item.
				if(GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear == "helmet"){
					// The put is refused when the other item already hangs there, for example a
					// helmet goes onto showerHolder1 only while Holder1_tie is inactive;
					// playerWear then stays unchanged.
					if(object.Equals(target, "showerHolder1") && Holder1_tie.active == false){
						Holder1_helmet.active = true;
						GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = string.Empty;
					}else
					if(object.Equals(target, "showerHolder2") && Holder2_tie.active == false){
						Holder2_helmet.active = true;
						GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = string.Empty;
					}
					// The sound plays from showerHolder1 even for Holder2, and even when nothing
					// was placed.
					GameObject.Find("showerHolder1").gameObject.GetComponent<AudioSource>().Play();
				}
				if(GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear == "tie"){
					if(object.Equals(target, "showerHolder1") && Holder1_helmet.active == false){
						Holder1_tie.active = true;
						GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = string.Empty;
					}else
						if(object.Equals(target, "showerHolder2") && Holder2_helmet.active == false){
							Holder2_tie.active = true;
							GameObject.Find("doorCinemaPuzzleEvent").gameObject.GetComponent<cinemaDoorPuzzle>().playerWear = string.Empty;
						}
					GameObject.Find("showerHolder1").gameObject.GetComponent<AudioSource>().Play();
				}
			}
			// Any Interact press hides the prompt, whether or not anything was put.
			adviceText.enabled = false;
		}
	}
}
