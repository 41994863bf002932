/*
 * Turns a world-space button into a one-shot "SEND" control that the player presses with Interact.
 * Update marks it usable only while the player is within pushDestance, aims at this collider, and
 * something else has set ableOpen (departament.useForm does this for each monitor's button). A
 * press clears those flags and runs send. send plays a sound and the parent's "send" animation,
 * writes "DONE" on a sibling text, then hands control to monitorLine or to the departament three
 * levels up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class button : MonoBehaviour
{
 public float distance;
 public Collider targetObj;
 public bool allowUse;
 public Text adviceText;
 public bool ableOpen;
 public float pushDestance = 1.8f;
 public bool isLinePart;

 public virtual void Start()
 {
  adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
 }

 public virtual void Update()
 {
  distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
  targetObj = (Collider)GameObject.Find("Player").gameObject.GetComponent<mainScript>().targetObj;
  // All three conditions must hold at once; ableOpen is false by default, so the prompt stays
  // hidden until another script enables it.
  if ((distance <= pushDestance && targetObj == gameObject.GetComponent < Collider > ()) && ableOpen)
  {
   adviceText.text = "E: SEND";
   adviceText.enabled = true;
   allowUse = true;
  } else
  {
   // allowUse is cleared only when the target lacks an "attributes" component, or the player is
   // too far while still aiming here; otherwise it keeps its previous value.
   if (targetObj.GetComponent("attributes") == null || (distance > pushDestance && targetObj == gameObject.GetComponent < Collider > ())) allowUse = false;
  }

  if (Input.GetButtonDown("Interact") && allowUse)
  {
   // ableOpen is cleared before the coroutine starts, so a second press cannot run send again
   // until it is re-enabled.
   ableOpen = false;
   allowUse = false;
   adviceText.enabled = false;
   StartCoroutine(send());
  }
 }

 public virtual IEnumerator send()
 {
  try
  {
   gameObject.GetComponent<AudioSource>().Play();
  } catch(System.Exception) {
   // Reached when this object has no AudioSource; the call on null throws, and the
   // departamentSound object's second AudioSource plays instead.
   GameObject.Find("departamentSound").gameObject.GetComponents < AudioSource > ()[1].Play();
  }

  gameObject.transform.parent.gameObject.GetComponent < Animator > ().Play("send");
  yield return new WaitForSeconds(0.5f);
  gameObject.transform.parent.gameObject.transform.GetChild(1).gameObject.GetComponent < TextMesh > ().text = "DONE";
  // In the departament case, useForm reads the stage that the previous call incremented, so each
  // press lights the next monitor.
  if (isLinePart)
  {
   GameObject.Find("monitorLine").gameObject.GetComponent < monitorLine > ().countPush();
   StartCoroutine(GameObject.Find("monitorLine").gameObject.GetComponent < monitorLine > ().nextMonitor());
  } else StartCoroutine(gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent < departament > ().useForm());
 }

}
