/*
 * Runs a two-stage vending machine interaction that depends on the player being inside the trigger
 * and on the shared aim target. While the player stays inside, OnTriggerStay picks one prompt from
 * the target name and arms the matching flag. When the Interact button is pressed, Update acts on
 * whichever flag is armed, but only while the prompt is visible. Coin insertion starts
 * powerOnMachine, which lights the buttons and only then sets insert, unlocking the button
 * prompts. Each button then starts a timed coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class VendingMachine : MonoBehaviour
{
	public bool insert = false;
	public Text adviceText;
	/// <summary>
	/// These are boxed flags. Their null starting value fails Equals(allow, true) just as false
	/// does, so nothing is armed until a prompt sets it.
	/// </summary>
	public object allow;
	public object allowPress1;
	public object allowPress2;
	public object allowPress3;
	public bool gotCoins = false;
	public bool pressed = false;
	[System.NonSerialized]
	public static object target;
	[System.NonSerialized]
	public static object nowCollider;
	[System.NonSerialized]
	public static object nowColliderChild;
	public object delay;
	
	public void Start ()
	{
		adviceText = GameObject.Find ("advice").gameObject.GetComponent<Text> ();
	}
	
	public void OnTriggerStay (Collider other)
	{
		// Runs on every physics step while the player overlaps the trigger, so flags are
		// recomputed continuously. Any target without a matching case falls to the final else,
		// which clears all flags and hides the text.
		if (other.gameObject.name == "Player" && pressed == false) {
			nowCollider = this.gameObject.name;

			// The coin prompt needs gotCoins and insert still false. Once powerOnMachine sets
			// insert, this prompt no longer appears.
			if (Equals (this.gameObject.name, nowCollider) && Equals (target, "coinsInnerCollision") && insert == false && gotCoins) {
				adviceText.text = "E: INSERT";
				allow = true;
				adviceText.enabled = true;
			}
			else if (Equals (this.gameObject.name, nowCollider) && Equals (target, "Vending_Machine_button1") && insert) {
				adviceText.text = "E: GET THE DRINK";
				allowPress1 = true;
				allowPress2 = false;
				allowPress3 = false;
				adviceText.enabled = true;
			}
			else if (Equals (this.gameObject.name, nowCollider) && Equals (target, "Vending_Machine_button2") && insert) {
				adviceText.text = "E: GET THE CANDY";
				allowPress2 = true;
				allowPress1 = false;
				allowPress3 = false;
				adviceText.enabled = true;
			}
			else if (Equals (this.gameObject.name, nowCollider) && Equals (target, "Vending_Machine_button3") && insert) {
				adviceText.text = "E: GET THE SENSE OF LIFE";
				allowPress3 = true;
				allowPress1 = false;
				allowPress2 = false;
				adviceText.enabled = true;
			}
			else {
				allow = false;
				allowPress1 = false;
				allowPress2 = false;
				allowPress3 = false;
				adviceText.enabled = false;
			}	
		}
	}
	
	public void OnTriggerExit (Collider other)
	{
		// Hiding the text also blocks button presses, because every check in Update requires
		// adviceText.enabled.
		if (other.gameObject.name == "Player") {
			adviceText.enabled = false;
			allow = false;
		}
	}
	
	public void Update ()
	{
		target = mainScript.target;
		
		if (Input.GetButtonDown ("Interact")) {
			// Clearing allow and hiding the text at once stops a repeated press from starting a
			// second power-on before insert is set.
			if (Equals (allow, true) && insert == false && adviceText.enabled) {
				GameObject.Find ("coinsInnerCollision").gameObject.GetComponent<AudioSource> ().Play ();
				StartCoroutine (powerOnMachine ());
				adviceText.enabled = false;
				allow = false;
			}
			if (Equals (allowPress1, true) && insert && pressed == false && adviceText.enabled) {
				adviceText.enabled = false;
				GameObject.Find ("Vending_Machine_button1").gameObject.GetComponent<buttonPush> ().pushButton ();
				StartCoroutine (drop ("bottleFall"));
			}
			if (Equals (allowPress2, true) && insert && pressed == false && adviceText.enabled) {
				adviceText.enabled = false;
				GameObject.Find ("Vending_Machine_button2").gameObject.GetComponent<buttonPush> ().pushButton ();
				StartCoroutine (drop ("barFall"));
			}
			if (Equals (allowPress3, true) && insert && pressed == false && adviceText.enabled) {
				GameObject.Find ("Vending_Machine_button3").gameObject.GetComponent<buttonPush> ().pushButton ();
				StartCoroutine (dropSenseOfLife ());
				adviceText.enabled = false;
			}
		}
	}
	
	public IEnumerator powerOnMachine () {
		// Each of the three waits lasts 0.2 to 0.5 seconds, so buttons light in the order 1, 3, 2
		// over 0.6 to 1.5 seconds. Presses stay locked until insert is set at the end.
		delay = Random.Range (0.2f, 0.5f);
		yield return new WaitForSeconds ((float)delay);
		GameObject.Find ("Vending_Machine_button1").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.grey);
		GameObject.Find ("switchSound").gameObject.GetComponent<AudioSource> ().Play ();
		delay = Random.Range (0.2f, 0.5f);
		yield return new WaitForSeconds ((float)delay);
		GameObject.Find ("Vending_Machine_button3").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.grey);
		GameObject.Find ("switchSound").gameObject.GetComponent<AudioSource> ().Play ();
		delay = Random.Range (0.2f, 0.5f);
		yield return new WaitForSeconds ((float)delay);
		GameObject.Find ("Vending_Machine_button2").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.grey);
		GameObject.Find ("switchSound").gameObject.GetComponent<AudioSource> ().Play ();
		insert = true;
	}
	
	public IEnumerator drop (object thing) {
		// thing must be a string naming the item. Its collider is enabled at once, gravity is
		// switched on 2.2 seconds in, and looting is allowed 3 seconds after the press.
		GameObject.Find ((string)thing).gameObject.GetComponent<CapsuleCollider> ().enabled = true;
		yield return new WaitForSeconds (1);
		GameObject.Find ("VendingMachineSlider").gameObject.GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Vending_Machine_button1").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		GameObject.Find ("Vending_Machine_button2").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		GameObject.Find ("Vending_Machine_button3").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		yield return new WaitForSeconds (1.2f);
		GameObject.Find ((string)thing).gameObject.GetComponent<Rigidbody> ().useGravity = true;
		yield return new WaitForSeconds (0.8f);
		takeMachineLoot.allow = true;
	}
	
	public IEnumerator dropSenseOfLife () {
		yield return new WaitForSeconds (1);
		GameObject.Find ("VendingMachineSlider").gameObject.GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Vending_Machine_button1").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		GameObject.Find ("Vending_Machine_button2").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		GameObject.Find ("Vending_Machine_button3").gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", Color.black);
		// No item is released here. Six seconds after the slider sound, a message appears only if
		// checkInZone on SenseOfLifeCollision returns true.
		yield return new WaitForSeconds (6);
		if (GameObject.Find ("SenseOfLifeCollision").gameObject.GetComponent<senseOfLife> ().checkInZone ())
			GameObject.Find ("Player").gameObject.GetComponent<mainScript> ().showBlackText ("Maybe it's broken?", 2.5f);
	}
}
