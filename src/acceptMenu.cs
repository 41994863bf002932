/*
 * Handles accept and text-alpha actions for a menu entry. acceptOptions slows the Leaves particles
 * to 0.4 simulation speed, sets this script's slide flags, resets the flags on ButtonOptions and
 * hides its settings object. changeColor and backColor switch this object's text alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class acceptMenu : MonoBehaviour
{
	public bool ableSlideLeft = false;
	public bool ableSlideSettingsRight = false;
	
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
	
	public void acceptOptions ()
	{
		ParticleSystem.MainModule mainEffect = GameObject.Find ("Leaves").gameObject.GetComponent<ParticleSystem> ().main;
		mainEffect.simulationSpeed = 0.4f;
		ableSlideLeft = true;
		ableSlideSettingsRight = true;
		GameObject.Find ("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton> ().ableSlideLeft = false;
		GameObject.Find ("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton> ().ableSlideRight = true;
		GameObject.Find ("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton> ().settingsWndow = false;
		GameObject.Find ("ButtonOptions").gameObject.GetComponent<pushMenuOptionsButton> ().settings.active = false;
	}
	public void changeColor ()
	{
		// The int 1 converts to 1.0f, which is full opacity; backColor sets it back to 0.6.
		int alpha = 1;
		Color newColor = this.gameObject.GetComponent<Text> ().color;
		newColor.a = alpha;
		this.gameObject.GetComponent<Text> ().color = newColor;
	}
	
	public void backColor ()
	{
		float alpha = 0.6f;
		Color newColor = this.gameObject.GetComponent<Text> ().color;
		newColor.a = alpha;
		this.gameObject.GetComponent<Text> ().color = newColor;
	}
}
