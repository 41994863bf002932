/*
 * Runs a conveyor of crushable monitors in stages. Enabling the object clears its children, stops
 * the wanderZone sound and spawns seven monitors. Each nextMonitor call then pushes one monitor in
 * at the back, shifts every targetZ by 2, trims back to seven and lights only the middle one. When
 * monitorsMount reaches the current visitStage's threshold, the player is teleported to
 * workingPlaceObj, the stage advances and the parent is deactivated.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine.UI;

[Serializable]
public class monitorLine : MonoBehaviour
{
	public GameObject monitorPF;

	public int pushes;

	/// <summary>
	/// Monitors pushed in since the last OnEnable, compared with the per-stage threshold in
	/// nextMonitor.
	/// </summary>
	public int monitorsMount;

	public GameObject workingPlaceObj;

	/// <summary>
	/// Selects the threshold (10, 5, 3, 1, 7 for stages 0 to 4) and the departamentSound volumes.
	/// </summary>
	public int visitStage;

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
	}

	public virtual IEnumerator  nextMonitor ()
	{
		// The push from OnEnable makes the count 1, so stage 0 ends on the tenth crush, when
		// nextMonitor is entered with monitorsMount 10; stages 1 to 4 end on crush 5, 3, 1 and 7.
		if (monitorsMount == 10 && visitStage == 0) {
			(GameObject.Find("clockTicking").gameObject.GetComponent(typeof(clockSound)) as clockSound).increasePitch();			
			workingPlaceObj.active = true;
			GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
			(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).teleport(workingPlaceObj.gameObject, new Vector3(- 1.35f, 2.28f, - 0.04f), new Vector3(0, 0, 0));
			visitStage++;
			clearChild();
			// Deactivating the parent also disables this object, so OnEnable rebuilds the line on
			// the next visit.
			transform.parent.gameObject.active = false;
			yield break;
		}
		if (visitStage == 1 ) {
			// Set on every call in this stage, including the one from OnEnable, so the volume
			// changes as soon as the stage begins.
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[0].volume = 0.5f;
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[1].volume = 0.05f;
			if (monitorsMount == 5) {
				(GameObject.Find("clockTicking").gameObject.GetComponent(typeof(clockSound)) as clockSound).increasePitch();			
				workingPlaceObj.active = true;
				GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
				(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).teleport(workingPlaceObj.gameObject, new Vector3(- 1.35f, 2.28f, - 0.04f), new Vector3(0, 0, 0));
				visitStage++;
				clearChild();
				transform.parent.gameObject.active = false;
				yield break;
			}
		}
		if (visitStage == 2) {
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[0].volume = 0.1f;
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[1].volume = 0.01f;

			if (monitorsMount == 3) {
				(GameObject.Find("clockTicking").gameObject.GetComponent(typeof(clockSound)) as clockSound).increasePitch();			
				workingPlaceObj.active = true;
				GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
				(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).teleport(workingPlaceObj.gameObject, new Vector3(- 1.35f, 2.28f, - 0.04f), new Vector3(0, 0, 0));
				visitStage++;
				clearChild();
				transform.parent.gameObject.active = false;
				yield break;
			}
		}
		if (visitStage == 3) {
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[0].volume = 0;
			GameObject.Find("departamentSound").gameObject.GetComponents<AudioSource>()[1].volume = 0;

			if (monitorsMount == 1) {
				(GameObject.Find("clockTicking").gameObject.GetComponent(typeof(clockSound)) as clockSound).increasePitch();			
				workingPlaceObj.active = true;
				GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
				(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).teleport(workingPlaceObj.gameObject, new Vector3(- 1.35f, 2.28f, - 0.04f), new Vector3(0, 0, 0));
				visitStage++;
				clearChild();
				transform.parent.gameObject.active = false;
				yield break;
			}
		}
		// Stage 4 ends without raising the clock pitch; from stage 5 no threshold matches, so
		// every call just adds a monitor.
		if (visitStage == 4) {
			if (monitorsMount == 7) {
				workingPlaceObj.active = true;
				GameObject.Find("Player").gameObject.GetComponent<CharacterController>().enabled = false;
				(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).teleport(workingPlaceObj.gameObject, new Vector3(- 1.35f, 2.28f, - 0.04f), new Vector3(0, 0, 0));
				visitStage++;
				clearChild();
				transform.parent.gameObject.active = false;
				yield break;
			}
		}
		var newMonitor = Instantiate(monitorPF);
		newMonitor.gameObject.transform.parent = gameObject.transform;
		// The new monitor starts behind the others at local z -8 and is already a child, so the +2
		// shift below includes it.
		newMonitor.gameObject.transform.localPosition = new Vector3(0, 0, - 8);
		newMonitor.gameObject.transform.eulerAngles = new Vector3(0, 90, 0);

		if (visitStage ==4 ) {
			newMonitor.gameObject.GetComponent<Collider>().enabled = true;
		}
		foreach (Transform child in gameObject.transform){
			(child.gameObject.GetComponent(typeof(oneMonitorLine)) as oneMonitorLine).targetZ = (child.gameObject.GetComponent(typeof(oneMonitorLine)) as oneMonitorLine).targetZ + 2;
		}

		// Destroy takes effect at end of frame, so after the wait the line is back to seven
		// children, minus the one with the highest targetZ.
		if (gameObject.transform.childCount > 7) {
			Destroy(gameObject.transform.GetChild(0).gameObject);
		}
		yield return new WaitForSeconds(0.4F);
		// Index 3 is the middle of seven; it is lit and every other monitor is darkened.
		if (gameObject.transform.childCount > 6) (gameObject.transform.GetChild(3).gameObject.GetComponent(typeof(oneMonitorLine)) as oneMonitorLine).turnOnMonitor();
		foreach (Transform child in gameObject.transform){
			if (child.gameObject != gameObject.transform.GetChild(3).gameObject) {
				(child.gameObject.GetComponent(typeof(oneMonitorLine)) as oneMonitorLine).turnOffMonitor();
			}
		}
		// Counted only after the wait, so a crush within 0.4 seconds of the previous one still
		// sees the old count.
		monitorsMount++;
		
	}

	public virtual void  countPush ()
	{
		pushes++;
		if (pushes > 10) {
			print("kek");
		}
	}

	public virtual void  OnEnable ()
	{
		clearChild();
		GameObject.Find("wanderZone").gameObject.GetComponent<AudioSource>().Stop();
		spawnSeven();
		// spawnSeven has already run nextMonitor up to its wait, using the previous visit's count
		// for its checks; this reset comes first, so that push leaves monitorsMount at 1.
		monitorsMount = 0;
	}

	public virtual void  spawnSeven ()
	{
		// Places monitors at local z 6, 4, 2, 0, -2, -4, -6, each with targetZ equal to its start
		// so it stays put until shifted.
		var targetZ = 6;
		for (int i = 0; i < 7; i++)
		{
			GameObject newMonitor = Instantiate(monitorPF);
			newMonitor.gameObject.transform.parent = gameObject.transform;
			newMonitor.gameObject.transform.localPosition = new Vector3(0, 0, targetZ);
			newMonitor.gameObject.transform.eulerAngles = new Vector3(0, 90, 0);
			(newMonitor.gameObject.GetComponent(typeof(oneMonitorLine)) as oneMonitorLine).targetZ = targetZ;
			if (visitStage ==4 ) {
				newMonitor.gameObject.GetComponent<Collider>().enabled = true;
			}
			targetZ = targetZ - 2;
		}
		StartCoroutine(nextMonitor());
		print(gameObject.transform.childCount);
	}

	virtual public void  clearChild ()
	{
		// Destroy is deferred to end of frame, so childCount still includes these children until
		// then.
		foreach (Transform child in gameObject.transform){
			Destroy(child.gameObject);
		}
	}

	public virtual void  nextCount ()
	{
		countPush();
		StartCoroutine(nextMonitor());
	}

	public virtual void  Main ()
	{
	}
}
