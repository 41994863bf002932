/*
 * One monitor on the conveyor: it slides toward targetZ, which monitorLine raises by 2 per step,
 * and shows a crush prompt while the player's targeted collider is its own. Pressing InteractF
 * darkens it, activates its child 1, plays its sound and asks monitorLine for the next monitor.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine.UI;

[Serializable]
public class oneMonitorLine : MonoBehaviour
{
	public float targetZ;

	public Collider targetObj;

	public bool allowUse;

	public Text adviceText;
	
	public oneMonitorLine() {
		targetZ = -2;
	}
	public virtual void  Start ()
	{
		// Renderer.materials returns a copy of the array, so the new self-illuminated material is
		// written back as a whole before it is tinted black.
		Material[] screenMaterials = gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials;
		screenMaterials[1] = new Material(Shader.Find("Legacy Shaders/Self-Illumin/Bumped Diffuse"));
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials = screenMaterials;
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials[1].color = Color.black;
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.GetComponent<MeshRenderer>().material.color = Color.black;
		// Integer Range excludes the maximum, so the label is 0 to 998.
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = UnityEngine.Random.Range(0, 999).ToString();
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	public virtual void  Update ()
	{
		targetObj = (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).targetObj as Collider;

		// Translates along its own z at 5 units per second until localPosition.z reaches targetZ.
		if (!(gameObject.transform.localPosition.z >= targetZ))
		{
			transform.Translate(0, 0, Time.deltaTime * 5);
		}
		if (targetObj == gameObject.GetComponent<Collider>()) {
			adviceText.text = "F: CRUSH";
			adviceText.enabled = true;
			allowUse = true;
		} else if (targetObj.GetComponent(typeof(attributes)) as attributes == null) {
			adviceText.enabled = false;
			allowUse = false;
		}
		 
		if (Input.GetButtonDown("InteractF") == true && allowUse == true) {
			
			// Cleared first so one press crushes only once.
			allowUse = false;
			adviceText.enabled = false;
			turnOffMonitor();
			gameObject.transform.GetChild(1).gameObject.active = true;
			gameObject.GetComponent<AudioSource>().Play();
			(GameObject.Find("monitorLine").gameObject.GetComponent(typeof(monitorLine)) as monitorLine).nextCount();

		}
	}

	public virtual void  turnOnMonitor ()
	{
		// The departamentSound plays only when the screen was black, so relighting a lit monitor
		// stays silent.
		if (gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials[1].color == Color.black) {
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[0].Play();
		}
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0, 0, 1);
	}

	public virtual void  turnOffMonitor ()
	{
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().materials[1].color = Color.black;
		gameObject.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject.GetComponent<MeshRenderer>().material.color = Color.black;
	}

	public virtual void  Main ()
	{
	}
}
