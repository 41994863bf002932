/*
 * Lets the player take this letter once, within 1.8 units, when mainScript.target names it. Taking
 * it starts departament, which plays a sound and hides the mesh, then blacks out the screen and
 * hides the crosshair for two lines of text. About 6.5 s later it turns on departamentObj,
 * restores the screen, stops the wanderZone audio and teleports the player into departamentObj.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class letterDepartament : MonoBehaviour {
  public float distance = 0;
  public object target;
  public bool allowUse = false;
  public Text adviceText;
  public bool ableOpen = true;
  public GameObject blackScreen;
  public GameObject departamentObj;
  public GameObject crosshair;
  public virtual void Start() {
    adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
    blackScreen = GameObject.Find("blackScreen").gameObject;
    crosshair = GameObject.Find("Crosshair").gameObject;
  }
  
  public virtual void Update() {
    distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
    // mainScript.target is cast to a string and looked up with GameObject.Find, so this object is
    // matched by name, not by reference.
    target = mainScript.target;
    if (((distance <= 1.8f) && (target != null) && ((GameObject.Find(((string)(target))).gameObject.name == this.gameObject.name) && ableOpen))) {
      adviceText.text = "E: TAKE";
      adviceText.enabled = true;
      allowUse = true;
    } else {
      // The prompt is cleared only when there is no target, the named object has no attributes, or
      // this object is out of range.
      if ((target == null) || ((((attributes)(GameObject.Find(((string)(target))).gameObject.GetComponent(typeof(attributes)))) == null) || ((distance > 1.8f) && ((GameObject.Find(((string)(target))).gameObject.name == this.gameObject.name))))) {
        adviceText.enabled = false;
        allowUse = false;
      }
    }
    if ((Input.GetButtonDown("Interact") && allowUse)) {
      // The coroutine runs up to its first yield at once, so the sound plays and the mesh hides
      // before the flags below are cleared.
      StartCoroutine(departament());
      // ableOpen is never set back, so the letter can be taken only once.
      ableOpen = false;
      allowUse = false;
      adviceText.enabled = false;
    }
  }
  
  public virtual IEnumerator departament() {
    this.gameObject.GetComponent<AudioSource>().Play();
    ((MeshRenderer)(this.gameObject.GetComponent(typeof(MeshRenderer)))).enabled = false;
    yield return new WaitForSeconds(1);
    blackScreen.GetComponent<Image>().enabled = true;
    crosshair.active = false;
    ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).showBlackText("Oh no...", 3);
    yield return new WaitForSeconds(4);
    ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).showBlackText("A letter from the\ndepartment.", 3);
    // Teleport follows 1.5 s after the second line starts, while its 3 s display may still be
    // running.
    yield return new WaitForSeconds(1.5f);
    departamentObj.active = true;
    crosshair.active = true;
    blackScreen.GetComponent<Image>().enabled = false;
    GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Stop();
    ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).teleport(departamentObj, new Vector3(0.35f, 1.35f, -3.5f), new Vector3(0, 90, 0));
  }
}
