using UnityEngine;

public class clockRotation : MonoBehaviour {

	public bool ableTimeLaps;
	public float speed = 400;

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// Only the first child turns, at speed degrees per second around z.
		if (ableTimeLaps)
			gameObject.transform.GetChild (0).gameObject.transform.Rotate (0, 0, Time.deltaTime * speed);
	}
}
