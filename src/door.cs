/*
 * Copies isOpened into the Animator's isOpened parameter every frame; closeIt clears it.
 */
using UnityEngine;

public class door : MonoBehaviour {
	public bool isOpened;

	public void Update() {
		this.gameObject.GetComponent<Animator>().SetBool("isOpened", isOpened);
	}

	public void closeIt() {
		isOpened = false;
	}
}
