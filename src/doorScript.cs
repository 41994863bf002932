using UnityEngine;

public class doorScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs an Animator on this object with an openAnimation state.
	/// </summary>
	public void open () {
		gameObject.GetComponent<Animator>().Play("openAnimation");
	}
}
