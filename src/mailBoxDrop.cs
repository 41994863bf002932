/*
 * Drops this mailbox from the sky near the player and reacts to where it lands. drop places it
 * above the player, releases the Rigidbody and, after 2 s, plays the second AudioSource. Each
 * collision shakes the camera. A hit on anything but wanderZone knocks the box back up, while a
 * hit on wanderZone makes it kinematic so it stays put. The first collision also plays the first
 * AudioSource.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class mailBoxDrop : MonoBehaviour {
  public bool oncePlayed = false;
  public virtual void Start() {
  }
  
  public virtual void Update() {
  }
  
  public virtual void OnCollisionEnter(Collision other) {
    if ((other.gameObject.name != "wanderZone")) {
      // Integer Random.Range excludes its maximum, so x is -5..4. For example, x = 2 gives a force
      // of (100, 250, -250).
      this.gameObject.GetComponent<Rigidbody>().AddForce((new Vector3(Random.Range(-5, 5), 5, -5)) * 50);
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).min = -0.005f;
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).max = 0.005f;
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).start(1);
    } else {
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).min = -0.005f;
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).max = 0.005f;
      ((camShake)(GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))).start(1);
      // Going kinematic stops physics from moving the box any further.
      this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }
    // oncePlayed keeps the landing sound to the first collision only.
    if (!(oncePlayed)) {
      this.gameObject.GetComponents<AudioSource>()[0].Play();
      oncePlayed = true;
    }
  }
  
  public virtual IEnumerator drop() {
    this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    Vector3 dropPosition = this.gameObject.transform.position;
    // Takes the player's x and z while keeping the box's current height.
    dropPosition.x = GameObject.Find("Player").gameObject.transform.position.x;
    this.gameObject.transform.position = dropPosition;
    dropPosition = this.gameObject.transform.position;
    dropPosition.z = GameObject.Find("Player").transform.position.z;
    this.gameObject.transform.position = dropPosition;
    // Parenting to Player keeps the world position, so adding 20 to local z moves the box 20 units
    // along the player's local z axis.
    this.gameObject.transform.parent = GameObject.Find("Player").gameObject.transform;
    Vector3 localDropPosition = this.gameObject.transform.localPosition;
    localDropPosition.z = this.gameObject.transform.localPosition.z + 20;
    this.gameObject.transform.localPosition = localDropPosition;
    // Re-parenting to wanderZone again keeps the world position, and y is then set to 100 so the
    // box falls from there.
    this.gameObject.transform.parent = GameObject.Find("wanderZone").gameObject.transform;
    dropPosition = this.gameObject.transform.position;
    dropPosition.y = 100;
    this.gameObject.transform.position = dropPosition;
    yield return new WaitForSeconds(2);
    this.gameObject.GetComponents<AudioSource>()[1].Play();
  }
}
