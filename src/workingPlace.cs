	/*
	 * Runs a desk-work sequence. Each time the object is enabled, it clears its document holder
	 * (its first child), resets the count and starts print. print either spawns the next document
	 * or, once the current visit's document count is reached, teleports the player to the
	 * wanderZone object, advances visitStage and deactivates itself. visitStage sets the threshold
	 * and the sound volumes, so each re-activation runs the next visit. State is shared with other
	 * scripts through public fields and objects found by name.
	 */
	using UnityEngine;
	using System.Collections;

	[System.Serializable]
	public class workingPlace : MonoBehaviour {
		
		public GameObject docPF;
		
		/// <summary>
		/// Child count of the holder right after a new document is added, so index prevDocNum - 2
		/// is the document printed before it.
		/// </summary>
		public int prevDocNum;
		/// <summary>
		/// Documents printed since the last OnEnable. It is reset to 0 there and incremented at the
		/// end of each print pass, so a threshold of N is met on the pass after N documents.
		/// </summary>
		public int docsMount;
		/// <summary>
		/// Which visit is running. Values 0 to 4 end with a teleport, and 5 ends through veryEnd,
		/// which sets it to 6. Nothing in this class resets it.
		/// </summary>
		public int visitStage;
		
		public GameObject departamentLine;
		
		public GameObject desk;
		
		/// <summary>
		/// Moved along local z by growColumn and given stamp2 in material slot 1 during visit 5.
		/// </summary>
		public GameObject docColumn;
		
		public Material stamp2;
	
		public void Start () {
			
		}
		
		public void Update () {
			
		}
		
		/// <summary>
		/// One pass checks the current visit's end condition first and otherwise prints one
		/// document. Within this class only OnEnable starts it. Objects looked up with
		/// GameObject.Find must be active at that moment or the lookup returns null.
		/// </summary>
		public IEnumerator print () {
			
			// The first visit ends after 20 documents. The 1.5 s wait lets the black text show
			// before the teleport. This visit re-enables the CharacterController, while visits 1
			// to 4 disable it.
			if (docsMount == 20 && visitStage == 0) {
				((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("I think my brain\nis melting.", 3);
				yield return new WaitForSeconds(1.5f);
				GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Play();
				((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, 90, 0));
				((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).inStage = false;
				((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).triggerDistance = 50;
				((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).wandering();
				GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = true;
				visitStage++;
				gameObject.active = false;
			}
			
			// Later visits lower the printer and stamp volumes (0.05/0.25, then 0.01/0.05, then
			// 0.001/0.005, then 0) and end after fewer documents: 5, 3, 1 and 1.
			if (visitStage == 1) {
				GetComponent<AudioSource>().volume = 0.05f;
				GameObject.Find("stampObj").gameObject.GetComponent<AudioSource>().volume = 0.25f;
				if (docsMount == 5) {
					((clockSound)GameObject.Find("clockTicking").gameObject.GetComponent(typeof(clockSound))).increasePitch();
					GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().volume = 0.01f;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Play();
					((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, 90, 0));
					((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).phoneFixed(4.5f);
					visitStage++;
					// The Animator is off while the stamp's local y is set to 2.5, so the
					// animation does not drive the transform during the write. It is then switched
					// back on.
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = false;
					var stampPosition = GameObject.Find("stampObj").gameObject.transform.localPosition;
					stampPosition.y = 2.5f;
					GameObject.Find("stampObj").gameObject.transform.localPosition = stampPosition;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = true;
					// Deactivation means the next activation goes through OnEnable, which clears
					// the holder, zeroes docsMount and starts print again.
					gameObject.active = false;
				}
			}
			
			if (visitStage == 2) {
				GetComponent<AudioSource>().volume = 0.01f;
				GameObject.Find("stampObj").gameObject.GetComponent<AudioSource>().volume = 0.05f;
				if (docsMount == 3) {
					GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().volume = 0.01f;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Play();
					((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, 90, 0));
					((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).phoneFixed(5.5f);
					visitStage++;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = false;
					var stampPosition = GameObject.Find("stampObj").gameObject.transform.localPosition;
					stampPosition.y = 2.5f;
					GameObject.Find("stampObj").gameObject.transform.localPosition = stampPosition;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = true;
					gameObject.active = false;					
				}
			}
			
			if (visitStage == 3) {
				GetComponent<AudioSource>().volume = 0.001f;
				GameObject.Find("stampObj").gameObject.GetComponent<AudioSource>().volume = 0.005f;
				if (docsMount == 1) {
					GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().volume = 0.01f;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Play();
					((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, 90, 0));
					((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).phoneFixed(6.5f);
					visitStage++;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = false;
					var stampPosition = GameObject.Find("stampObj").gameObject.transform.localPosition;
					stampPosition.y = 2.5f;
					GameObject.Find("stampObj").gameObject.transform.localPosition = stampPosition;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = true;
					gameObject.active = false;					
					yield break;
				}
			}
			
			// Visit 4 mutes everything, stops rather than plays the wanderZone audio, turns the
			// player to -90 instead of 90 degrees and hands over to lastDialog.
			if (visitStage == 4) {
				GetComponent<AudioSource>().volume = 0;
				GameObject.Find("stampObj").gameObject.GetComponent<AudioSource>().volume = 0;
				if (docsMount == 1) {
					GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().volume = 0;
					GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Stop();
					((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, -90, 0));
					((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).lastDialog();
					visitStage++;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = false;
					var stampPosition = GameObject.Find("stampObj").gameObject.transform.localPosition;
					stampPosition.y = 2.5f;
					GameObject.Find("stampObj").gameObject.transform.localPosition = stampPosition;
					GameObject.Find("stampObj").gameObject.GetComponent<Animator>().enabled = true;
					gameObject.active = false;					
					yield break;
				}
			}
			
			// Visit 5 restores audible volumes and puts stamp2 into docColumn's second material
			// slot on every pass. Renderer.materials returns a copy of the array, so it has to be
			// written back, and the renderer needs at least two slots.
			if (visitStage == 5) {
				GetComponent<AudioSource>().volume = 0.1f;
				GameObject.Find("stampObj").gameObject.GetComponent<AudioSource>().volume = 0.5f;
				Material[] CurMaterial = docColumn.gameObject.GetComponent<Renderer>().materials;
			 	CurMaterial [1] = stamp2;
			 	docColumn.gameObject.GetComponent<Renderer>().materials = CurMaterial;
				if (docsMount == 7) {
					// After 7 documents, the holder and the stamp are moved under desk before the
					// mess animation plays. Every child of the docs object is destroyed, and
					// veryEnd finishes the visit 3 s later.
					transform.GetChild(0).gameObject.transform.parent = desk.gameObject.transform;
					GameObject.Find("stampObj").gameObject.transform.parent = desk.gameObject.transform;
					transform.GetComponent<Animator>().Play("mess");
					desk.gameObject.GetComponent<AudioSource>().Play();
					foreach (Transform child in GameObject.Find("docs").gameObject.transform) {
         				Destroy(child.gameObject);
						}
					StartCoroutine(veryEnd());
					yield break;
				}
			}
			
			// The new document is parented to the holder, which appends it as the holder's last
			// child.
			GetComponent<AudioSource>().Play();
			GameObject newDoc = Instantiate(docPF);
			newDoc.gameObject.transform.parent = transform.GetChild(0).gameObject.transform;
			newDoc.gameObject.transform.eulerAngles = new Vector3(-180, 180, 90);
			newDoc.gameObject.GetComponent<Animator>().Play("docPrint");
			prevDocNum = transform.GetChild(0).gameObject.transform.childCount;
			try {
				// With one older document the count is 2, so index 0 plays docAway and growColumn
				// runs 0.5 s later. For a visit's first document the index is -1, so GetChild
				// throws and the catch swallows it, which also skips growColumn.
				transform.GetChild(0).gameObject.transform.GetChild(prevDocNum - 2).gameObject.GetComponent<Animator>().Play("docAway");
				// The method is called by its name as a string, so renaming growColumn breaks this
				// call without a compile error.
				Invoke("growColumn", 0.5f);
				} catch (System.Exception) {}
			// Once docAway has had 0.5 s, every other child of the holder is destroyed. Only the
			// new document remains, and it is then made usable.
			yield return new WaitForSeconds(0.5f);
			foreach (Transform child in transform.GetChild(0).gameObject.transform) {
         		if (child.gameObject != newDoc.gameObject) { 
         			Destroy(child.gameObject); 
         		}
			}
			((docScript)newDoc.gameObject.GetComponent(typeof(docScript))).ableUse = true;
			docsMount++;
		}
		
		public void growColumn () {
			Vector3 pos = docColumn.gameObject.transform.localPosition;
			// Each call moves the column 0.0002 along local z. For example, 20 documents in visit
			// 0 give 19 calls, a total of +0.0038. Nothing here resets the offset, so it builds up
			// across visits.
			pos.z = pos.z + 0.0002f;
			docColumn.gameObject.transform.localPosition = pos;
		}
		
		public void OnEnable () {
			// Runs on each activation, including the first. It silences the wanderZone audio,
			// empties the holder and starts a new count of zero.
			GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Stop();
			foreach (Transform child in transform.GetChild(0).gameObject.transform) {
        	Destroy(child.gameObject);
			}  
			docsMount = 0;
			StartCoroutine(print());
		}
		
		/// <summary>
		/// Final step of visit 5. After 3 s it shows the closing text, gives control back to the
		/// player, teleports them to wanderZone and calls endPart. It then sets visitStage to 6 and
		/// deactivates the object.
		/// </summary>
		public IEnumerator veryEnd () {
			yield return new WaitForSeconds(3);
			((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText("That's better.", 2.5f);
			GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = true;
			((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).teleport (GameObject.Find("wanderZone").gameObject, new Vector3(-500,1,500), new Vector3(0, -90, 0));
			((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).endPart();
			visitStage++;
			gameObject.active = false;
		}
		
		}
