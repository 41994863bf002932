/*
 * Lets the player stamp a document that mainScript currently targets. Update matches the target to
 * this object by name, shows a prompt chosen from workingPlace.visitStage and docsMount, and
 * accepts E normally or F when visitStage is 5. mark plays the stamp animation and sound, swaps in
 * the stamp material, then starts workingPlace.print.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class docScript : MonoBehaviour
{
 public object target;
 public bool allowUse;
 public Text adviceText;
 public bool ableUse;
 public Material stamp;
 public Material stamp2;
 public GameObject stampObj;

 public virtual void Start()
 {
  adviceText = GameObject.Find("advice").gameObject.GetComponent < Text > ();
  stampObj = GameObject.Find("stampObj").gameObject;
 }

 public virtual void Update()
 {
  target = mainScript.target;
  // The target is looked up by its string form and compared by name only, so any object sharing
  // this name also matches.
  if (target != null && GameObject.Find(System.Convert.ToString(target)).gameObject.name == gameObject.name && ableUse)
  {
   // When visitStage is 5, the prompt changes to "F: END IT" once docsMount reaches 7.
   if (GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().visitStage != 5) adviceText.text = "E: STAMP"; else if (GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().docsMount < 7) adviceText.text = "F: STAMP"; else adviceText.text = "F: END IT";
   adviceText.enabled = true;
   allowUse = true;
  } else
  {
   if (target == null || GameObject.Find(System.Convert.ToString(target)).gameObject.GetComponent("attributes") == null && (GameObject.Find(System.Convert.ToString(target)).gameObject.name != gameObject.name)) allowUse = false;
  }

  // The E and F handlers are split by visitStage, so only one key can fire in a given stage.
  if (Input.GetButtonDown("Interact") && allowUse && GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().visitStage != 5)
  {
   ableUse = false;
   allowUse = false;
   adviceText.enabled = false;
   StartCoroutine(mark());
  }

  if (Input.GetButtonDown("InteractF") && allowUse && GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().visitStage == 5)
  {
   ableUse = false;
   allowUse = false;
   adviceText.enabled = false;
   StartCoroutine(mark());
  }

 }

 public virtual IEnumerator mark()
 {
  stampObj.gameObject.GetComponent < Animator > ().SetTrigger("stamp");
  yield return new WaitForSeconds(0.25f);
  stampObj.gameObject.GetComponent < AudioSource > ().Play();
  var CurMaterial = gameObject.GetComponent < Renderer > ().materials;
  // Slot 1 is replaced and the whole array reassigned, since editing the returned copy alone would
  // not change the renderer.
  if (GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().visitStage != 5) CurMaterial[1] = stamp; else CurMaterial[1] = stamp2;
  gameObject.GetComponent < Renderer > ().materials = CurMaterial;
  yield return new WaitForSeconds(0.1f);
  StartCoroutine(GameObject.Find("workingPlace").gameObject.GetComponent < workingPlace > ().print());
 }

}
