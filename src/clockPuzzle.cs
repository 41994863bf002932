using UnityEngine;

public class clockPuzzle : MonoBehaviour {

	public object rot;
	public int code;

	// Use this for initialization
	public void Start () {
		// Integer Range excludes 12, so code is 1 to 11; code 4 gives 120 degrees.
		code = Random.Range (1, 12);
		rot = 30 * code;
		gameObject.transform.localEulerAngles = new Vector3 (0, 0, System.Convert.ToSingle (rot));
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
