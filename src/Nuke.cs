/*
 * Detonate starts the ParticleSystem found on this same GameObject.
 */
using UnityEngine;

public class Nuke : MonoBehaviour {
	public void Detonate() {
		this.gameObject.GetComponent<ParticleSystem>().Play();
	}
}
