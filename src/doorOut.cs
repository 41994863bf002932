/*
 * Shows a knock prompt while the player is near this door and aiming at its collider, then runs
 * one of two coroutines. Before fMode, Interact runs knock, which plays a randomly pitched knock
 * and counts presses; the third knock shows two lines of black-screen text and turns on fMode.
 * After that, InteractF runs knockOut, which drives the player's Animator while movement is handed
 * over to mainScript. The first two knock-outs only replay the punch, but the third plays a fall,
 * opens both doorOpen animators and sets ableTeleport. ableOpen blocks new input while a coroutine
 * runs, and each coroutine restores it at its end except the final knock-out.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class doorOut : MonoBehaviour {
  public float distance = 0;
  public Collider targetObj;
  public bool allowUse = false;
  public Text adviceText;
  public bool ableOpen = true;
  /// <summary>
  /// Largest player distance, in world units, at which the prompt appears.
  /// </summary>
  public float pushDestance = 2;
  public GameObject doorObj;
  public GameObject doorOpen1;
  public GameObject doorOpen2;
  /// <summary>
  /// Knocks so far; at 3 the door switches to fMode.
  /// </summary>
  public int knockMount = 0;
  public bool fMode = false;
  /// <summary>
  /// Finished non-final knock-outs; when it reaches 2, the next knock-out takes the falling branch.
  /// </summary>
  public int knockOutMount = 0;
  public bool ableTeleport = false;
  public FirstPersonController controller;
  public GameObject punchSound;
  public virtual void Start() {
    adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
    doorObj.active = true;
    controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
  }
  
  public virtual void Update() {
    distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
    targetObj = ((Collider)(((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).targetObj));
    if (((distance <= pushDestance) && (targetObj == this.gameObject.GetComponent<Collider>()) && (ableOpen))) {
      if (!(fMode)) {
        adviceText.text = "E: KNOCK";
      } else {
        adviceText.text = "F: KNOCK OUT";
      }
      adviceText.enabled = true;
      allowUse = true;
    } else {
      // Hides the prompt only when nothing is targeted, the target has no attributes component, or
      // the target is this door but out of range. Aiming at another object that has attributes
      // leaves advice text and allowUse as they are.
      if ((targetObj == null) || (((attributes)(targetObj.GetComponent(typeof(attributes)))) == null) || ((distance > pushDestance) && (targetObj == this.gameObject.GetComponent<Collider>()))) {
        adviceText.enabled = false;
        allowUse = false;
      }
    }
    // Clearing ableOpen and allowUse before starting the coroutine stops repeat presses until the
    // coroutine sets ableOpen again.
    if ((Input.GetButtonDown("Interact") && (allowUse) && (fMode == false))) {
      ableOpen = false;
      allowUse = false;
      adviceText.enabled = false;
      StartCoroutine(knock());
    }
    if ((Input.GetButtonDown("InteractF") && (allowUse) && (fMode))) {
      ableOpen = false;
      allowUse = false;
      adviceText.enabled = false;
      StartCoroutine(knockOut());
    }
  }
  
  public virtual IEnumerator knock() {
    this.gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.5f);
    this.gameObject.GetComponent<AudioSource>().Play();
    knockMount++;
    yield return new WaitForSeconds(2);
    // For example, the first two presses take 2 s each, while the third makes knockMount 3 and
    // adds 4 s + 3 s of text before fMode is set.
    if ((knockMount >= 3)) {
      ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).showBlackText("If no one opens the\ndoor for me", 3);
      yield return new WaitForSeconds(4);
      ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).showBlackText("I'll do it by myself.", 3);
      yield return new WaitForSeconds(3);
      fMode = true;
    }
    ableOpen = true;
  }
  
  public virtual IEnumerator knockOut() {
    ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).disableMovement(false);
    GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
    // Knock-outs with knockOutMount 0 and 1 take the short path below and raise the count, so the
    // third knock-out comes here.
    if ((knockOutMount >= 2)) {
      GameObject.Find("Player").gameObject.GetComponent<Animator>().SetTrigger("knockOutFall");
      yield return new WaitForSeconds(3.5f);
      playSound();
      yield return new WaitForSeconds(0.5f);
      doorOpen1.gameObject.GetComponent<Animator>().Play("teleportOpen");
      doorOpen2.gameObject.GetComponent<Animator>().Play("teleportOpen");
      this.gameObject.transform.parent.gameObject.GetComponent<AudioSource>().Play();
      GameObject.Find("bodyFalls").gameObject.GetComponent<AudioSource>().Play();
      yield return new WaitForSeconds(4);
      // Re-initialising MouseLook takes the current body and camera rotations, left by the
      // animation, as its new targets, so the view does not snap back.
      controller.m_MouseLook.Init(GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
      ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).disableMovement(true);
      yield return new WaitForSeconds(0.5f);
      GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = false;
      ableTeleport = true;
      GameObject.Find("whiteMilkRoom").gameObject.GetComponent<AudioSource>().Play();
      // ableOpen stays false here, so the door accepts no more input.
      yield break;
    }
    GameObject.Find("Player").gameObject.GetComponent<Animator>().Play("knockOut");
    knockOutMount++;
    yield return new WaitForSeconds(3.5f);
    playSound();
    yield return new WaitForSeconds(1.5f);
    controller.m_MouseLook.Init(GameObject.Find("Player").gameObject.transform, GameObject.Find("FirstPersonCharacter").gameObject.transform);
    ((mainScript)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)))).disableMovement(true);
    yield return new WaitForSeconds(0.5f);
    GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = false;
    ableOpen = true;
  }
  
  /// <summary>
  /// Plays the first two AudioSources on punchSound together, with pitches drawn from 0.5–1 and
  /// 0.6–1.1.
  /// </summary>
  public virtual void playSound() {
    punchSound.gameObject.GetComponents<AudioSource>()[0].pitch = Random.Range(0.5f, 1);
    punchSound.gameObject.GetComponents<AudioSource>()[0].Play();
    punchSound.gameObject.GetComponents<AudioSource>()[1].pitch = Random.Range(0.6f, 1.1f);
    punchSound.gameObject.GetComponents<AudioSource>()[1].Play();
  }
}
