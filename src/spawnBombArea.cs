/*
 * Spawns bombs as children of this object at random points while the player is within 18 units.
 * Start is an endless coroutine that makes an attempt every 1 to 4 seconds, and Update keeps
 * distance current for it. In one attempt out of three, a warning sound plays at the spot for two
 * seconds before the bomb appears there; otherwise the bomb appears at once.
 */
using UnityEngine;
using System.Collections;

public class spawnBombArea : MonoBehaviour {
	public GameObject bomb;
	public GameObject soundBomb;
	public float distance;
	public Vector3 position;
	// Use this for initialization
	IEnumerator Start () {
		while(true){
			if(distance < 18f){
				StartCoroutine(prepareSpawning());
			}
			yield return new WaitForSeconds(Random.Range(1f, 4f));
		}
	}
	void Update () {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
	}
	public virtual IEnumerator  prepareSpawning (){
		// With int arguments Random.Range excludes the upper bound, so it returns 0, 1 or 2 and
		// this branch runs one time in three.
		if(Random.Range(0,3) == 0){
			GameObject spawnedSound = Instantiate(soundBomb) as GameObject;
			spawnedSound.GetComponent<AudioSource>().pitch = Random.Range(0.8f , 1.2f);
			// Under slow motion the pitch is halved, for example 1.0 becomes 0.5.
			if(Time.timeScale < 1){
				spawnedSound.GetComponent<AudioSource>().pitch = spawnedSound.GetComponent<AudioSource>().pitch / 2f;
			}
			// While the flag is confused, the warning is much fainter: volume is divided by 8 and
			// pitch by 1.2.
			if(GameObject.Find("flagOfWarCollider").gameObject.GetComponent<flagConquer>().confused){
				spawnedSound.GetComponent<AudioSource>().volume = spawnedSound.GetComponent<AudioSource>().volume / 8f;
				spawnedSound.GetComponent<AudioSource>().pitch = spawnedSound.GetComponent<AudioSource>().pitch / 1.2f;
			}
			spawnedSound.transform.parent = GameObject.Find(gameObject.name).gameObject.transform;
			// The point is stored and then passed to spawnBomb, so the bomb lands where the
			// warning played; x and z fall within ±0.5 at height 0.6 in local space.
			position = new Vector3(Random.Range(-0.5f,0.5f),0.6f,Random.Range(-0.5f,0.5f));
			spawnedSound.transform.localPosition = position;
			yield return new WaitForSeconds(2);
			Destroy(spawnedSound);
			spawnBomb(position);
		}else{
			position = new Vector3(Random.Range(-0.5f,0.5f),0.6f,Random.Range(-0.5f,0.5f));
			spawnBomb(position);
		}
	}
	public virtual void spawnBomb (Vector3 position){
		GameObject spawnedBomb = Instantiate(bomb) as GameObject;
		// The local position is relative to the object found by this object's name.
		spawnedBomb.transform.parent = GameObject.Find(gameObject.name).gameObject.transform;
		spawnedBomb.transform.localPosition = position;
	}
}
