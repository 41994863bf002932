/*
 * Loops a lamp flicker: Start turns it off, lagLampOff relights it 0.15 seconds later, and
 * lagLampOn schedules the next off after a random delay; each step toggles the first child, the
 * second material's emission and the sound pitch.
 */
using System;
using UnityEngine;

[Serializable]
public class redCaveLamp : MonoBehaviour {
	public int delay;

    public virtual void Start() { lagLampOff(); }

	public virtual void Update() {}

	public virtual void lagLampOff() {
		gameObject.transform.GetChild(0).gameObject.active = false;
		gameObject.GetComponent<Renderer>().materials[1].SetColor("_EmissionColor", new Color(0.2f, 0.06f, 0.06f, 0.2f));
		gameObject.GetComponent<AudioSource>().pitch = 1;
		gameObject.GetComponent<AudioSource>().Play();
		Invoke("lagLampOn", 0.15f);
	}

	public virtual void lagLampOn() {
		gameObject.transform.GetChild(0).gameObject.active = true;
		gameObject.GetComponent<Renderer>().materials[1].SetColor("_EmissionColor", new Color(0.65f, 0, 0, 0));
		gameObject.GetComponent<AudioSource>().pitch = 1.5f;
		gameObject.GetComponent<AudioSource>().Play();
		// Integer Range excludes 15, so the lamp stays lit 5 to 14 seconds.
		delay = UnityEngine.Random.Range(5, 15);
		Invoke("lagLampOff", delay);
	}
}
