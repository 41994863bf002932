using UnityEngine;
using System.Collections;

public class computerTimeLaps : MonoBehaviour {

	public Texture[] frames;
	public float interval;
	public bool ableLaps = true;

	// Use this for initialization
	public void Start () {
		StartCoroutine (timeLaps ());
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public IEnumerator timeLaps () {
		// Setting ableLaps false ends the loop, and nothing shown restarts it.
		while (ableLaps) {
			// The int max of Random.Range is exclusive, so any frame can be picked, repeats
			// included. An empty frames array makes the index fail.
			gameObject.GetComponent<Renderer> ().material.mainTexture = frames [Random.Range (0, frames.Length)];
			yield return new WaitForSeconds (interval);
		}
	}

}
