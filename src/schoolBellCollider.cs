/*
 * Once, when the player enters the trigger, rings the bell and re-enables the desk ending advice,
 * then waits three seconds in the coroutine and shows a black-screen message.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class schoolBellCollider : MonoBehaviour {
	public bool played;

    public virtual void Start() {}

    public virtual void Update() {}

    public virtual IEnumerator OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "Player" && !played) {
			// Set before the wait, so re-entering during it does nothing.
			played = true;
			gameObject.GetComponent<AudioSource>().Play();
		GameObject.Find("deskEndingCollider").gameObject.GetComponent<deskCommonEnding>().ableAdvice = true;
			yield return new WaitForSeconds(3);
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("Break is over.", 3);
		}
	}
}
