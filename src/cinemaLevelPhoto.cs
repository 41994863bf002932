/*
 * Start caches the shared "advice" Text; none of the other fields is read or written by this
 * class's own code.
 */
using UnityEngine;
using UnityEngine.UI;

public class cinemaLevelPhoto : MonoBehaviour {

	public Text adviceText;
	public object target;
	public float distance;
	public bool ableSearch;
	public bool looks;
	public GameObject centerPhoto;
	public bool ableTurn;
	public bool rotate;
	public float startRotation;

	// Use this for initialization
	public void Start () {
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text>();
	}

}
