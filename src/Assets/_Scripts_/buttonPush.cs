using UnityEngine;
using System.Collections;

[System.Serializable]
public class buttonPush : MonoBehaviour
{
	public void pushButton ()
	{
		StartCoroutine (push ());
	}

	IEnumerator push ()
	{
		Vector3 startPosition = transform.localPosition;
		transform.Translate (new Vector3 (0, -0.01f, 0));
		yield return new WaitForSeconds (0.2f);
		transform.localPosition = startPosition;
	}
}
