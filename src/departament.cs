/*
 * Runs a staged sequence over the monitors under this object's first child. Start blacks out every
 * monitor's screen and light, gives each a random label, then starts useForm. Each useForm call
 * handles the current stage. At stages 0–4 it lights monitor number stage and enables that
 * monitor's button; the button's send calls useForm again, so stage advances by one per press. At
 * stage 5 it lights every remaining monitor, teleports the player to wanderZone and deactivates
 * this object. A black screen colour serves as the "off" flag read by turnOnMonitor,
 * turnAllMonitors and check.
 */
using UnityEngine;
using System.Collections;

public class departament : MonoBehaviour
{
 public int num;
 public int stage;
 public bool willChange;

 public virtual void Start()
 {
  Transform i;
  var enumerator = gameObject.transform.GetChild(0).gameObject.transform.GetEnumerator();
  while (enumerator.MoveNext())
  {
   i = ((Transform)(enumerator.Current));
   var screenMaterials = i.gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials;
   // Slot 1 gets a fresh Material per monitor. The array must be assigned back because
   // Renderer.materials returns a copy.
   screenMaterials[1] = new Material(Shader.Find("Legacy Shaders/Self-Illumin/Bumped Diffuse"));
   i.gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials = screenMaterials;
   i.gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color = Color.black;
   i.gameObject.transform.GetChild(3).gameObject.GetComponent < MeshRenderer > ().material.color = Color.black;
   // The int overload of Random.Range excludes its maximum, so labels run from 0 to 998.
   i.gameObject.transform.GetChild(0).gameObject.GetComponent < TextMesh > ().text = Random.Range(0, 999).ToString();
  }

  StartCoroutine(useForm());
 }

 public virtual void Update()
 {

 }

 /// <summary>
 /// num arrives boxed, for example turnOnMonitor(0), and is converted each time. The click sound
 /// plays only if the screen was still black, so relighting a monitor is silent.
 /// </summary>
 public virtual void turnOnMonitor(object num)
 {
  if (gameObject.transform.GetChild(0).gameObject.transform.GetChild(System.Convert.ToInt32(num)).gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color == Color.black) gameObject.transform.GetChild(0).gameObject.transform.GetChild(System.Convert.ToInt32(num)).gameObject.GetComponent < AudioSource > ().Play();
  gameObject.transform.GetChild(0).gameObject.transform.GetChild(System.Convert.ToInt32(num)).gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
  gameObject.transform.GetChild(0).gameObject.transform.GetChild(System.Convert.ToInt32(num)).gameObject.transform.GetChild(3).gameObject.GetComponent < MeshRenderer > ().material.color = new Color(0.5f, 0, 0, 1);
 }

 /// <summary>
 /// Loops while check finds a dark screen. A random pick that is already lit is recoloured without
 /// sound or yield, so the loop keeps drawing in the same frame. Each newly lit monitor plays its
 /// sound and waits 0.02 s.
 /// </summary>
 public virtual IEnumerator turnAllMonitors()
 {
  while (check())
  {
   var num = Random.Range(0, gameObject.transform.GetChild(0).gameObject.transform.childCount);
   if (gameObject.transform.GetChild(0).gameObject.transform.GetChild(num).gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color == Color.black) willChange = true; else willChange = false;
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(num).gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(num).gameObject.transform.GetChild(3).gameObject.GetComponent < MeshRenderer > ().material.color = new Color(0.5f, 0, 0, 1);
   if (willChange)
   {
    gameObject.transform.GetChild(0).gameObject.transform.GetChild(num).gameObject.GetComponent < AudioSource > ().Play();
    yield return new WaitForSeconds(0.02f);
   }
  }
 }

 /// <summary>
 /// Returns true at the first black screen and false when none remain; with no monitors it returns
 /// false.
 /// </summary>
 public virtual bool check()
 {
  Transform i;
  var enumerator = gameObject.transform.GetChild(0).gameObject.transform.GetEnumerator();
  while (enumerator.MoveNext())
  {
   i = ((Transform)(enumerator.Current));
   if (i.gameObject.transform.GetChild(2).gameObject.GetComponent < MeshRenderer > ().materials[1].color == Color.black) return true;
  }

  return false;
 }

 /// <summary>
 /// Every stage waits before acting, so lighting lags the button press by about a second. Stages
 /// above 5 do nothing.
 /// </summary>
 public virtual IEnumerator useForm()
 {
  var i0 = stage;
  if (i0 == 0)
  {
   yield return new WaitForSeconds(1);
   turnOnMonitor(0);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.GetComponent < button > ().ableOpen = true;
   stage++;
  } else if (i0 == 1)
  {
   yield return new WaitForSeconds(1);
   turnOnMonitor(1);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(3).gameObject.GetComponent < button > ().ableOpen = true;
   stage++;
  } else if (i0 == 2)
  {
   yield return new WaitForSeconds(1);
   turnOnMonitor(2);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.transform.GetChild(3).gameObject.GetComponent < button > ().ableOpen = true;
   stage++;
  } else if (i0 == 3)
  {
   yield return new WaitForSeconds(1);
   turnOnMonitor(3);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.transform.GetChild(3).gameObject.GetComponent < button > ().ableOpen = true;
   stage++;
  } else if (i0 == 4)
  {
   yield return new WaitForSeconds(1);
   turnOnMonitor(4);
   gameObject.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.transform.GetChild(3).gameObject.GetComponent < button > ().ableOpen = true;
   stage++;
  } else if (i0 == 5)
  {
   // Timeline after entering stage 5: 3 s pause, monitors start flickering on, 7 s later the text
   // appears, 1.5 s later the teleport.
   yield return new WaitForSeconds(3);
   StartCoroutine(turnAllMonitors());
   yield return new WaitForSeconds(7);
   GameObject.Find("Player").gameObject.GetComponent < mainScript > ().showBlackText("Oh, jeez", 3);
   yield return new WaitForSeconds(1.5f);
   GameObject.Find("wanderZone").gameObject.GetComponent < AudioSource > ().Play();
   GameObject.Find("Player").gameObject.GetComponent < mainScript > ().teleport(GameObject.Find("wanderZone").gameObject, new Vector3(-500, 1, 500), new Vector3(0, 90, 0));
   GameObject.Find("wanderZone").gameObject.GetComponent < wanderZone > ().inStage = false;
   GameObject.Find("wanderZone").gameObject.GetComponent < wanderZone > ().triggerDistance = 100;
   GameObject.Find("wanderZone").gameObject.GetComponent < wanderZone > ().wandering();
   // stage stays at 5 and the object is inactive, so this branch is not re-entered through the
   // normal flow.
   gameObject.active = false;
  }

 }

}
