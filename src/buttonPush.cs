/*
 * pushButton sinks the button 0.01 units along its own y axis for 0.2 seconds, then puts it back
 * at the local position saved in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class buttonPush : MonoBehaviour
{
	Vector3 startPosition;

	void Start ()
	{
		startPosition = transform.localPosition;
	}

	public void pushButton ()
	{
		StartCoroutine (push ());
	}

	IEnumerator push ()
	{
		transform.Translate (new Vector3 (0, -0.01f, 0));
		yield return new WaitForSeconds (0.2f);
		transform.localPosition = startPosition;
	}
}
