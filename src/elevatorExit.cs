/*
 * Moves an elevator platform up to world y 7 and drives the closing sequence of the level. Once
 * started, rise parents the player to the platform, starts a slight camera shake and the movement
 * sounds, then switches the background music and queues timed monologue lines. Update fires
 * one-shot events as the height grows: nature sound at y -5, a sound fade and light brightening at
 * y 5, and the final text at y 7. Each event has its own bool flag, so it runs once. finalWord
 * saves progress and reloads the scene after the last words.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class elevatorExit : MonoBehaviour
{
	public bool ableRise;
	public bool muted;
	public float newColor;
	public  AudioClip finalBackground;
	public bool finalTextShown;
	public bool natureSoundPlayed;
	public void Start()
	{
	}
	public void Update()
	{
		// Rising stops at y 7 and wayText pauses it, so ableRise acts as a pause switch, not a
		// one-time trigger.
		if (ableRise == true) {
			if (gameObject.transform.position.y < 7)
			{
				gameObject.transform.Translate(new Vector3(0f, 0.75f, 0f)*Time.deltaTime);
			}
		}
		if (!muted) {
			if (gameObject.transform.position.y >= 5)
			{
				muted = true;
				StartCoroutine(muteMoving());
			}
		}
		if (!finalTextShown) {
			if (gameObject.transform.position.y >= 7)
			{
				finalTextShown = true;
				StartCoroutine(finalWord());
			}
		}
		// Any position at or above -5 triggers this, including on the first frame if the platform
		// already starts there.
		if (!natureSoundPlayed) {
			if (gameObject.transform.position.y >= -5)
			{
				natureSoundPlayed =true;
				GameObject.Find("whiteRoofWithSound").gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}
	public IEnumerator rise()
	{
		yield return new WaitForSeconds (2f);
		// Parenting makes the player ride the platform instead of being left behind as it moves
		// up.
		GameObject.Find ("Player").gameObject.transform.parent = gameObject.transform;
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).min = -0.005f;
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).max = 0.005f;
		((camShake) GameObject.Find ("FirstPersonCharacter").gameObject.GetComponent (typeof(camShake))).allow = true;
		ableRise = true;
		// Source 1 starts with the movement and source 0 starts 1.6 s later. Both are faded by
		// muteMoving.
		gameObject.GetComponents<AudioSource> () [1].Play ();
		yield return new WaitForSeconds (1.6f); 
		((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).playBgMusic (finalBackground,0.2f);
		gameObject.GetComponents<AudioSource> () [0].Play ();
		StartCoroutine (wayText ());
		// The music fade comes 150 s after this point, well after the 77 s finalWord takes to
		// reload the scene from y 7.
		Invoke ("muteMusic", 150);
	}
	public IEnumerator muteMoving()
	{
		// Each 0.05 s step lowers source 0 by 0.01 and source 1 by 0.05, and raises emission by
		// 0.05. From full volume, source 1 is silent after 20 steps, and the loop ends after about
		// 100 steps (5 s). The four child lights then have brightness 5.
		while (gameObject.GetComponents<AudioSource>()[0].volume>0) {
			gameObject.GetComponents<AudioSource> () [0].volume = gameObject.GetComponents<AudioSource> () [0].volume - 0.01f;
			gameObject.GetComponents<AudioSource> () [1].volume = gameObject.GetComponents<AudioSource> () [1].volume - 0.05f;
			newColor = newColor + 0.05f;
			// Emission is set on the first four children, so the platform needs at least four
			// child renderers.
			transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(newColor, newColor, newColor, newColor));
			transform.GetChild(1).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(newColor, newColor, newColor, newColor));
			transform.GetChild(2).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(newColor, newColor, newColor, newColor));
			transform.GetChild(3).gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(newColor, newColor, newColor, newColor));
			yield return new WaitForSeconds(0.05f);
		}
	}
	public IEnumerator finalWord()
	{
		((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).showWhiteText ("Mental freedom.", 160);
		((saveSystem) GameObject.Find ("Player").gameObject.GetComponent (typeof(saveSystem))).save ("cave_root_exit", "yes");
		// Timeline from reaching y 7: the white text at 0 s, its hiding at 6 s, the closing lines
		// at 12 s, and the level reload at 77 s.
		yield return new WaitForSeconds (6f);
		StartCoroutine (((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).blackTextHide ());
		yield return new WaitForSeconds (6f);
		StartCoroutine (((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).showLastWordsBlack (new string[] {"Our society is a bunch of patterns.", "Material valuables. Career progress. Social status.", "And it's not bad. But every person should\nunderstand one thing.", "You don't have to follow those patterns."}));
		yield return new WaitForSeconds (65f);
		// Reloading the current level index restarts the scene from its beginning. The save
		// written above is the only thing kept.
		Application.LoadLevel(Application.loadedLevel);
	}
	public void muteMusic()
	{
		StartCoroutine (((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).muteMusic());
	}
	/// <summary>
	/// Each line holds the platform still for as long as it is shown: 4 s after 10 s, 5 s after 15
	/// more, and 5 s after 17 more. Overall, this adds 14 s to the climb.
	/// </summary>
	public IEnumerator wayText()
	{
		yield return new WaitForSeconds (10f);
		((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).showBlackText ("I guess this is the way out.", 4);
		ableRise = false;
		yield return new WaitForSeconds (4);
		ableRise = true;
		yield return new WaitForSeconds (15);
		((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).showBlackText ("I'm leaving this place without a milk\nI wanted so much.", 5);
		ableRise = false;
		yield return new WaitForSeconds (5);
		ableRise = true;
		yield return new WaitForSeconds (17);
		((mainScript) GameObject.Find ("Player").gameObject.GetComponent (typeof(mainScript))).showBlackText ("But there is something I've achieved.", 5);
		ableRise = false;
		yield return new WaitForSeconds (5);
		ableRise = true;
	}
}
