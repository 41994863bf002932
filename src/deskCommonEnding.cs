/*
 * Runs a seated classroom sequence at a desk. Each frame it shows a prompt when the player targets
 * this desk within 1.2 units. Pressing Interact starts seat, which loads scene 2 additively, mutes
 * music, locks the player and plays a sitting animation. seat then starts timelaps, which drives
 * the light, clock and board animations and music. After 43 seconds, timelaps calls swap and
 * destroys three objects.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public class deskCommonEnding : MonoBehaviour
{
	public float distance;

	public Text adviceText;

	public object target;

	public bool ableSeat;

	public bool ableAdvice;

	public FirstPersonController controller;

	public AudioClip timeLapsMusic;

	public bool ableTimeLaps;

	public GameObject office;

	public GameObject classRoom;

	public Texture defaultTexture;

	public Texture[] blackBoardFrames;

	public int nowBoardTexture;

	public GameObject disableObject1;

	public GameObject disableObject2;

	public GameObject disableObject3;

	public bool ableSpawnOffice;

	public virtual void Start()
	{
		// Cached once, so an object named "Player" with a FirstPersonController must exist when
		// Start runs.
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		// The prompt appears only when mainScript.target equals this object's name, the distance
		// is at most 1.2, and ableAdvice is true.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, gameObject.name) && !(distance > 1.2f) && ableAdvice)
		{
			ableSeat = true;
			adviceText.text = "E: STAY IN CLASS";
			adviceText.enabled = true;
		}
		else
		{
			// The prompt is hidden when there is no target, the target lacks an attributes
			// component, or the player targets this desk from beyond 1.2. Otherwise the previous
			// state is kept.
			if (target == null || ((attributes)GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null || !(distance <= 1.2f) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, gameObject.name)))
			{
				ableSeat = false;
				adviceText.enabled = false;
			}
		}

		if (Input.GetButtonDown("Interact") && ableSeat)
		{
			StartCoroutine(seat());
			((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("Lesson is about to begin.", 3);
			adviceText.enabled = false;
			// Clearing ableAdvice stops the prompt from returning, so the sequence can only start
			// once.
			ableAdvice = false;
			ableSeat = false;
		}
	}

	public virtual IEnumerator seat()
	{
		Application.LoadLevelAdditiveAsync(2);
		StartCoroutine(((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).muteMusic());
		// After 2.5 seconds, movement, view rotation and the CharacterController are switched off,
		// so the sitting animation controls the player.
		yield return new WaitForSeconds(2.5f);
		controller.noRotateView = true;
		controller.m_WalkSpeed = 0;
		((CharacterController)GameObject.Find("Player").gameObject.GetComponent(typeof(CharacterController))).enabled = false;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).disableMovement(false);
		GameObject.Find("Player").gameObject.GetComponent<Animator>().Play("seatDownDesk");
		yield return new WaitForSeconds(3);
		StartCoroutine(timelaps());
	}

	public virtual IEnumerator timelaps()
	{
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).crosshair.enabled = false;
		((clockRotation)GameObject.Find("clock1").gameObject.GetComponent(typeof(clockRotation))).ableTimeLaps = true;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().enabled = true;
		GameObject.Find("Player").gameObject.GetComponent<Animator>().Play("moveToBoard");
		GameObject.Find("classLight").gameObject.GetComponent<Animator>().Play("classSun");
		GameObject.Find("mainLight").gameObject.GetComponent<Animator>().Play("classSunMain");
		((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).playBgMusic(timeLapsMusic, 0.4f);
		// The second AudioSource on Player stops looping, so the time-lapse clip plays once.
		GameObject.Find("Player").GetComponents<AudioSource>()[1].loop = false;
		StartCoroutine(timeLapsBoard());
		// The board needs 19 frames × 2 s = 38 s, so it finishes within this 43-second wait.
		yield return new WaitForSeconds(43);
		StartCoroutine(swap());
		UnityEngine.Object.Destroy(disableObject1);
		UnityEngine.Object.Destroy(disableObject2);
		UnityEngine.Object.Destroy(disableObject3);
	}

	public virtual IEnumerator timeLapsBoard()
	{
		GameObject.Find("blackboard").gameObject.GetComponent<Renderer>().materials[0].mainTexture = defaultTexture;
		// Starting from 0, this shows frames 0 to 18, so blackBoardFrames needs at least 19
		// entries. The counter is never reset, so a second run shows nothing new.
		while (nowBoardTexture < 19)
		{
			GameObject.Find("blackboard").gameObject.GetComponent<Renderer>().materials[1].mainTexture = blackBoardFrames[nowBoardTexture];
			nowBoardTexture++;
			yield return new WaitForSeconds(2);
		}
	}

	public virtual IEnumerator swap()
	{
		ableSpawnOffice = true;
		// The classroom is deactivated one frame after ableSpawnOffice is raised.
		yield return null;
		classRoom.active = false;
	}

	public virtual void Main()
	{
	}
}
