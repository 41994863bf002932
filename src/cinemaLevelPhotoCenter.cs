using UnityEngine;
using UnityEngine.UI;

public class cinemaLevelPhotoCenter : MonoBehaviour {

	public object target;
	public Text adviceText;
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		target = mainScript.target;

		// Shows the put prompt only when the shared target equals this object's name.
		if (object.Equals (target, gameObject.name)) {
			adviceText.text = "E: PUT";
			adviceText.enabled = true;
		}
	}
}
