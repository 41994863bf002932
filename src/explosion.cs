/*
 * Plays an explosion with a random sound and a camera shake scaled by distance, then destroys its
 * object 3.5 seconds later. There are three modes: with neither preMade nor explodeOnTrigger set
 * it fires on start, preMade fires once the player is within detonateRange, and explodeOnTrigger
 * fires when something sets explode. In the Update modes the exploded flag allows only one
 * detonation.
 */
using UnityEngine;
using System.Collections;

public class explosion : MonoBehaviour {

	public float distance;

	public bool preMade;
	public bool explodeOnTrigger;
	public bool exploded;
	public float detonateRange;

	public object[] sounds;

	public bool explode;

	void Start () {
		// Loads every asset in the Resources folder Explosions; each pick is cast to AudioClip, so
		// any other asset type there makes the cast throw.
		sounds = Resources.LoadAll("Explosions");

		if(!preMade && !explodeOnTrigger) {
			distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
			StartCoroutine(shake(distance));
			gameObject.GetComponent<AudioSource>().clip = (AudioClip)sounds[Random.Range(0, sounds.Length)];
			gameObject.GetComponent<AudioSource>().pitch = Random.Range(1.2f, 1.4f);
			gameObject.GetComponent<AudioSource>().Play();
			Invoke("Destr", 3.5f);
		}

		// In preMade and trigger modes these pitch changes are overwritten when the explosion
		// fires, so only the volume cut below carries over.
		if(Time.timeScale < 1)
			gameObject.GetComponent<AudioSource>().pitch = gameObject.GetComponent<AudioSource>().pitch/2;

		if(GameObject.Find("flagOfWarCollider").gameObject.GetComponent<flagConquer>().confused) {
			gameObject.GetComponent<AudioSource>().volume = gameObject.GetComponent<AudioSource>().volume/8;
			gameObject.GetComponent<AudioSource>().pitch = gameObject.GetComponent<AudioSource>().pitch/1.2f;
		}
	}

	void Update () {
		if(preMade) {
			distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);

			if(!exploded && distance < detonateRange) {
				gameObject.GetComponent<ParticleSystem>().Play();
				StartCoroutine(shake(distance));
				gameObject.GetComponent<AudioSource>().clip = (AudioClip)sounds[Random.Range(0, sounds.Length)];
				gameObject.GetComponent<AudioSource>().pitch = Random.Range(1.2f, 1.4f);
				gameObject.GetComponent<AudioSource>().Play();
				exploded = true;
				Invoke("Destr", 3.5f);
			}
		}

		if(explodeOnTrigger && !exploded && explode) {
			gameObject.GetComponent<ParticleSystem>().Play();
			// A fixed distance of 5 always selects the strongest shake band.
			StartCoroutine(shake(5));
			gameObject.GetComponent<AudioSource>().clip = (AudioClip)sounds[Random.Range(0, sounds.Length)];
			gameObject.GetComponent<AudioSource>().pitch = Random.Range(1.2f, 1.4f);
			gameObject.GetComponent<AudioSource>().Play();
			exploded = true;
			Invoke("Destr", 3.5f);
		}
	}

	/// <summary>
	/// Picks shake bounds from distance: up to 5 gives ±0.08, above 5 to 10 gives ±0.04, above 10
	/// to 20 gives ±0.01, and beyond 20 there is no shake; for example, 7 units gives ±0.04. After
	/// 1.2 seconds shaking stops and the camera's local position is reset.
	/// </summary>
	public IEnumerator shake(float distance) {
		if(distance <= 5) {
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().min = -0.08f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().max = 0.08f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().allow = true;
		}

		if(distance <= 10 && distance > 5) {
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().min = -0.04f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().max = 0.04f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().allow = true;
		}

		if(distance <= 20 && distance > 10) {
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().min = -0.01f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().max = 0.01f;
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().allow = true;
		}

		if(distance > 20)
			GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().allow = false;

		yield return new WaitForSeconds(1.2f);

		GameObject.Find("FirstPersonCharacter").gameObject.GetComponent<camShake>().allow = false;
		GameObject.Find("FirstPersonCharacter").gameObject.transform.localPosition = new Vector3(0, 1.28f, 0);
	}

	/// <summary>
	/// Invoke calls this method by its name as a string, so renaming it stops the delayed destroy.
	/// </summary>
	public void Destr() {
		Destroy(gameObject);
	}
}
