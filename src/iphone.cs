/*
 * Runs a scripted chat on a phone-like object, with bubble messages and scene changes that move
 * the player on. Update shows a prompt when the player is within 2.5 units, this object is the
 * shared target and a reply has finished. A button press then posts the player's next line through
 * getPhrase and starts the matching reply in getAnswer. sendMes spawns bubbles under the first
 * child, and getAnswer paces replies with delays, reopens or closes the turn through ableAnswer
 * and calls wanderZone to change scenes. The .5 reply steps arrive only through dropNum when the
 * object lands on wanderZone, since playerMesNum is an int.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class iphone : MonoBehaviour
{
	public RaycastHit hitGround;

	/// <summary>
	/// Holds the name string of the collider straight below, or null when the downward ray hits
	/// nothing.
	/// </summary>
	public object targetGround;

	public GameObject targetToRotate;

	/// <summary>
	/// Count of bubbles on screen; sets the next bubble's height, and once it passes 4 the screen
	/// is cleared.
	/// </summary>
	public int mesCount;

	public GameObject herMesPF;

	public GameObject playerMesPF;

	public float distance;

	public object target;

	/// <summary>
	/// Set by getAnswer when a reply ends; the prompt can only appear while this is true.
	/// </summary>
	public bool ableAnswer;

	/// <summary>
	/// True only while the prompt is shown; either button press needs it.
	/// </summary>
	public bool allowUse;

	public Text adviceText;

	/// <summary>
	/// Raised before each player message, so the first press sends phrase 1 and asks getAnswer(1).
	/// </summary>
	public int playerMesNum;

	public float dropNum;

	/// <summary>
	/// Switches the answer button from Interact to InteractF and changes the prompt text to match.
	/// </summary>
	public bool answerModeF;

	/// <summary>
	/// Its AudioSource plays for each new bubble; getAnswer also turns its volume down step by
	/// step.
	/// </summary>
	public GameObject ns;

	public bool ablePunch;

	public virtual void Start()
	{
		targetToRotate = GameObject.Find("Player").gameObject;
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	public virtual void Update()
	{
		bool shown = false;
		distance = Vector3.Distance(
			GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		// The target is used as a GameObject name in Find, so it must name an existing object
		// whenever it is not null.
		target = mainScript.target;
		if (Physics.Raycast(transform.position, Vector3.down, out hitGround))
		{
			if (hitGround.collider != null)
				targetGround = hitGround.collider.name;
		}
		else
			targetGround = null;
		if (!(distance > 2.5f))
		{
			if (target != null && GameObject.Find((string)target).gameObject.name == gameObject.gameObject.name
				&& ableAnswer)
			{
				if (!answerModeF)
					adviceText.text = "E: ANSWER";
				else
					adviceText.text = "F: ANSWER";
				adviceText.enabled = true;
				allowUse = true;
				shown = true;
			}
		}
		// Hides the prompt when there is no target, when the target has no attributes component,
		// or when it is this object but the player is farther than 2.5. In any other case the
		// prompt is left as it is. Example: the target is this phone at distance 3, so the prompt
		// hides.
		if (!shown)
		{
			bool hide = target == null || GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null;
			if (!hide && !(distance <= 2.5f))
			{
				hide = GameObject.Find((string)target).gameObject.name == gameObject.gameObject.name;
			}
			if (hide)
			{
				adviceText.enabled = false;
				allowUse = false;
			}
		}
		// The counter is raised before both coroutines start, so the phrase and the reply share
		// one number.
		if (Input.GetButtonDown("Interact") && allowUse && !answerModeF)
		{
			playerMesNum++;
			ableAnswer = false;
			allowUse = false;
			adviceText.enabled = false;
			StartCoroutine(sendMes("player", getPhrase(playerMesNum)));
			StartCoroutine(getAnswer(playerMesNum));
		}
		if (!Input.GetButtonDown("InteractF") || !allowUse || !answerModeF)
			return;
		// Once punching is on, an F press knocks the phone away and sends the player on after 4
		// seconds instead of answering.
		if (ablePunch)
		{
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.GetComponent<Rigidbody>().AddForce(
				new Vector3(UnityEngine.Random.Range(-5, 5), 5, -5) * 300);
			StartCoroutine(sendPlayer());
			return;
		}
		playerMesNum++;
		ableAnswer = false;
		allowUse = false;
		adviceText.enabled = false;
		StartCoroutine(sendMes("player", getPhrase(playerMesNum)));
		StartCoroutine(getAnswer(playerMesNum));
	}

	/// <summary>
	/// Places the phone above the player. It copies the player's x and z, then parents to Player so
	/// +20 on local z moves it forward in the player's space. It reparents to wanderZone keeping
	/// that world position, turns to face the player, lifts to y 100, scales up and lets physics
	/// drop it.
	/// </summary>
	public virtual void drop()
	{
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
		float playerX = GameObject.Find("Player").gameObject.transform.position.x;
		Vector3 position = gameObject.transform.position;
		position.x = playerX;
		gameObject.transform.position = position;
		float playerZ = GameObject.Find("Player").gameObject.transform.position.z;
		position = gameObject.transform.position;
		position.z = playerZ;
		gameObject.transform.position = position;
		gameObject.transform.parent = GameObject.Find("Player").gameObject.transform;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = localPosition.z + 20;
		gameObject.transform.localPosition = localPosition;
		gameObject.transform.parent = GameObject.Find("wanderZone").gameObject.transform;
		rotate();
		position = gameObject.transform.position;
		position.y = 100;
		gameObject.transform.position = position;
		gameObject.transform.localScale = new Vector3(100, 100, 100);
	}

	/// <summary>
	/// Landing on anything but wanderZone bounces the phone and shakes the camera. Landing on
	/// wanderZone either plays the dropNum reply or, once punching is on, destroys the phone after
	/// 4 seconds.
	/// </summary>
	public virtual void OnCollisionEnter(Collision other)
	{
		print(other.gameObject.name);
		if (other.gameObject.name != "wanderZone")
		{
			gameObject.GetComponent<Rigidbody>().AddForce(
				new Vector3(UnityEngine.Random.Range(-5, 5), 5, -5) * 30);
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.min = -0.005f;
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.max = 0.005f;
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.start(1);
		}
		else if (ablePunch == false)
		{
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.min = -0.005f;
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.max = 0.005f;
			((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake)))
				.start(1);
			// Freezes the phone where it landed before the reply starts.
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine(getAnswer(dropNum));
		}
		else
			StartCoroutine(die());
		// Plays the first AudioSource on every collision, so the object needs at least one.
		gameObject.GetComponents<AudioSource>()[0].Play();
	}

	/// <summary>
	/// Turns the phone to face the player on the horizontal plane only, because the y part of the
	/// direction is zero.
	/// </summary>
	public virtual void rotate()
	{
		float x = targetToRotate.transform.position.x - transform.position.x;
		float y = 0;
		float z = targetToRotate.transform.position.z;
		Vector3 position = transform.position;
		Vector3 vector = new Vector3(x, y, z - position.z);
		Quaternion rotation = Quaternion.LookRotation(vector);
		gameObject.transform.rotation = rotation;
	}

	public virtual IEnumerator sendMes(string who, string text)
	{
		GameObject prefab = null;
		float coordX = default(float);
		// "her" bubbles sit at positive x; any other sender gets the player's side.
		if (who == "her")
		{
			prefab = herMesPF;
			coordX = 0.00055f;
		}
		else
		{
			prefab = playerMesPF;
			coordX = -0.00065f;
		}
		// With more than 4 bubbles shown, all are hidden and mesCount is reset before this one is
		// placed at the top after 0.4 seconds.
		if (mesCount > 4)
		{
			clearScreen();
			yield return new WaitForSeconds(0.4f);
		}
		GameObject newMes = Instantiate(prefab);
		newMes.gameObject.transform.parent =
			gameObject.transform.GetChild(0).gameObject.transform;
		newMes.gameObject.transform.localRotation = Quaternion.Euler(90, 0, 0);
		// Each bubble sits 0.005 lower than the last: mesCount 0 gives y 0.0085, and mesCount 2
		// gives y -0.0015.
		newMes.gameObject.transform.localPosition = new Vector3(
			coordX, 0.0085f - mesCount * 0.005f, 0.0012f);
		((TextMesh)newMes.gameObject.transform.GetChild(0).gameObject
			.GetComponent(typeof(TextMesh))).text = text;
		// Text of 24 or more characters moves the text child to local z -4.5.
		if (text.Length >= 24)
		{
			Vector3 localPosition = newMes.gameObject.transform.GetChild(0).gameObject.transform
				.localPosition;
			localPosition.z = -4.5f;
			newMes.gameObject.transform.GetChild(0).gameObject.transform.localPosition = localPosition;
		}
		newMes.gameObject.GetComponent<Animator>().Play("show");
		ns.gameObject.GetComponent<AudioSource>().Play();
		mesCount++;
	}

	/// <summary>
	/// Plays "hide" on every bubble without destroying it. mesCount is reset inside the loop, so it
	/// keeps its value when there are no bubbles.
	/// </summary>
	public virtual void clearScreen()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(
			gameObject.transform.GetChild(0).gameObject.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
				current = RuntimeServices.Coerce(current, typeof(Transform));
			Transform transform = (Transform)current;
			transform.gameObject.GetComponent<Animator>().Play("hide");
			UnityRuntimeServices.Update(enumerator, transform);
			mesCount = 0;
		}
	}

	/// <summary>
	/// Each step is matched by exact float comparison, and an unmatched number does nothing. In
	/// that case ableAnswer stays false and the prompt stays off. Steps that end in a teleport
	/// close the turn first, and 7.5, 8 and 9 switch the answer button to F.
	/// </summary>
	public virtual IEnumerator getAnswer(float num)
	{
		float num2 = num;
		if (num2 == 0.0)
		{
			yield return new WaitForSeconds(1);
			// sendMes runs as its own coroutine, so the waits here time the replies and do not
			// wait for each bubble.
			StartCoroutine(sendMes("her", "It's all pointless"));
			yield return new WaitForSeconds(1);
			ableAnswer = true;
		}
		else if (num2 == 1.0)
		{
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "You're just wasting\nyour time"));
			yield return new WaitForSeconds(1);
			ableAnswer = true;
		}
		else if (num2 == 2.0)
		{
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "Then continue your\nstupid wandering"));
			// Step 2 closes the turn, ends the stage and restarts wandering.
			ableAnswer = false;
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).inStage = false;
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).wandering();
		}
		else if (num2 == 2.5f)
		{
			yield return new WaitForSeconds(1);
			StartCoroutine(sendMes("her", "Stop wasting your\ntime.           "));
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "The work is waiting\nfor you"));
			yield return new WaitForSeconds(1);
			ableAnswer = true;
		}
		else if (num2 == 3.0)
		{
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "No one cares"));
			ableAnswer = false;
			yield return new WaitForSeconds(2);
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).workTeleport();
		}
		else if (num2 == 3.5f)
		{
			// Clears the earlier chat so this step's two replies begin at the top.
			clearScreen();
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "Finally you're on the\nright way"));
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "But you forgot to\nsend the form #745        "));
			yield return new WaitForSeconds(1);
			ableAnswer = true;
		}
		else if (num2 == 4.0)
		{
			yield return new WaitForSeconds(2);
			StartCoroutine(sendMes("her", "Of course you will"));
			ableAnswer = false;
			yield return new WaitForSeconds(3);
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).departamentTeleport();
		}
		else if (num2 == 4.5f)
		{
			yield return new WaitForSeconds(1);
			ns.gameObject.GetComponent<AudioSource>().volume = 0.1f;
			StartCoroutine(sendMes("her", "You have to do it"));
			ableAnswer = true;
		}
		else if (num2 == 5.0)
		{
			yield return new WaitForSeconds(1);
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).departamentTeleport();
			ableAnswer = false;
		}
		else if (num2 == 5.5f)
		{
			yield return new WaitForSeconds(1);
			ns.gameObject.GetComponent<AudioSource>().volume = 0.05f;
			StartCoroutine(sendMes("her", "You must do it"));
			ableAnswer = true;
		}
		else if (num2 == 6.0)
		{
			yield return new WaitForSeconds(1);
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).departamentTeleport();
			ableAnswer = false;
		}
		else if (num2 == 6.5f)
		{
			yield return new WaitForSeconds(1);
			ns.gameObject.GetComponent<AudioSource>().volume = 0;
			StartCoroutine(sendMes("her", "Do it"));
			ableAnswer = true;
		}
		else if (num2 == 7.0)
		{
			yield return new WaitForSeconds(1);
			((wanderZone)GameObject.Find("wanderZone").gameObject
				.GetComponent(typeof(wanderZone))).departamentTeleport();
			ableAnswer = false;
		}
		else if (num2 == 7.5f)
		{
			yield return new WaitForSeconds(1);
			ns.gameObject.GetComponent<AudioSource>().volume = 0.25f;
			StartCoroutine(sendMes("her", "You have things to do"));
			yield return new WaitForSeconds(1);
			StartCoroutine(sendMes("her", "Hurry up"));
			yield return new WaitForSeconds(1);
			answerModeF = true;
			ableAnswer = true;
		}
		else if (num2 == 8.0)
		{
			yield return new WaitForSeconds(1);
			ns.gameObject.GetComponent<AudioSource>().volume = 0.25f;
			StartCoroutine(sendMes("her", "What?"));
			yield return new WaitForSeconds(1);
			answerModeF = true;
			ableAnswer = true;
		}
		else if (num2 == 9.0)
		{
			yield return new WaitForSeconds(1);
			// The final step starts an endless flood of bubbles, and two seconds later a press of
			// F knocks the phone away.
			StartCoroutine(cicleMes());
			yield return new WaitForSeconds(2);
			ablePunch = true;
			answerModeF = true;
			ableAnswer = true;
		}
	}

	/// <summary>
	/// Maps reply numbers 1 to 9 to the player's lines; any other number returns null.
	/// </summary>
	public virtual string getPhrase(float num)
	{
		float num2 = num;
		return num2 == 1.0
			? "I don't think so..."
			: num2 == 2.0
				? "But I really want to\nfind it"
				: num2 == 3.0
					? "But I'm a student."
					: num2 == 4.0
						? "I'll send it."
						: num2 == 5.0
							? "Yes."
							: num2 == 6.0
								? "Yes."
								: num2 == 7.0 ? "Yes." : num2 == 8.0 ? "No." : num2 == 9.0 ? "I will find the milk!" : null;
	}

	/// <summary>
	/// Adds a bubble every 0.5 seconds without end. The clear above 4 bubbles keeps the stack
	/// short, and it runs until the object is destroyed.
	/// </summary>
	public virtual IEnumerator cicleMes()
	{
		while(true)
		{
			StartCoroutine(sendMes("her", "You won't succeed."));
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Destroys the phone 4 seconds after it lands while punching is on.
	/// </summary>
	public virtual IEnumerator die()
	{
		yield return new WaitForSeconds(4);
		Destroy(gameObject);
	}

	/// <summary>
	/// Waits 4 seconds after the punch, then moves the player to the next scene through wanderZone.
	/// </summary>
	public virtual IEnumerator sendPlayer()
	{
		yield return new WaitForSeconds(4);
		((wanderZone)GameObject.Find("wanderZone").gameObject
			.GetComponent(typeof(wanderZone))).departamentTeleport();
	}

	public virtual void Main()
	{
	}
}
