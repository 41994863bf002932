/*
 * Start drops the object at once, moving it down 60 units per second until its local y reaches
 * finalY. The object is then snapped exactly to finalY. afterDrop then shakes the player camera,
 * plays the impact sound and enables the first child, and stops the shake 0.8 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dropThePump
	: MonoBehaviour
{
	public bool ableDrop;
	public float finalY;
	public void Start()
	{
		drop ();
	}
	public void Update()
	{
		if (ableDrop == true) {
			if (gameObject.transform.localPosition.y > finalY)
			{
				gameObject.transform.Translate(new Vector3 (0f, -60f, 0)*Time.deltaTime);
			}
			else if(gameObject.transform.localPosition.y <= finalY)
			{
				// The last frame's step can overshoot below finalY, so the position is set back to
				// exactly finalY.
				Vector3 position = gameObject.transform.localPosition;
				position.y = finalY;
				gameObject.transform.localPosition = position;
				// The flag is cleared before the coroutine starts, so afterDrop runs only once per
				// drop.
				ableDrop = false;
				StartCoroutine(afterDrop());
			}
		}
	}
	public void drop()
	{
		ableDrop = true;
	}
	public IEnumerator afterDrop()
	{
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).min = -0.1f;
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).max = 0.1f;
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).Shake ();
		gameObject.GetComponent<AudioSource>().Play();
		transform.GetChild(0).gameObject.active = true;
		yield return new WaitForSeconds (0.8f);
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).stopShake ();
	}
}
