/*
 * Shows "E: OPEN" while the player is within 1.8 units and mainScript.target names this object.
 * Interact plays the openDoor animation and the first AudioSource, then disables the BoxCollider.
 * With ableOpen left false, the mailbox opens only once.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
[System.Serializable]
public class mailbox : MonoBehaviour {
  public float distance = 0;
  public object target;
  public bool allowUse = false;
  public Text adviceText;
  public bool ableOpen = true;
  public virtual void Start() {
    adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
  }
  
  public virtual void Update() {
    distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
    target = mainScript.target;
    if (((distance <= 1.8f) && (target != null) && ((GameObject.Find(((string)(target))).gameObject.name == this.gameObject.name) && (ableOpen)))) {
      adviceText.text = "E: OPEN";
      adviceText.enabled = true;
      allowUse = true;
    } else {
      // Clears the prompt only when there is no target, the named object lacks attributes, or this
      // object is the target but out of range.
      if ((target == null) || ((((attributes)(GameObject.Find(((string)(target))).gameObject.GetComponent(typeof(attributes)))) == null) || ((distance > 1.8f) && ((GameObject.Find(((string)(target))).gameObject.name == this.gameObject.name))))) {
        adviceText.enabled = false;
        allowUse = false;
      }
    }
    if ((Input.GetButtonDown("Interact") && (allowUse))) {
      this.gameObject.GetComponent<Animator>().Play("openDoor");
      this.gameObject.GetComponents<AudioSource>()[0].Play();
      ableOpen = false;
      allowUse = false;
      adviceText.enabled = false;
      // Turning off the collider keeps raycasts from targeting the opened mailbox again.
      this.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
  }
}
