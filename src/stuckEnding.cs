/*
 * Trapped ending: when Player stays in this trigger while caveDoor reports it is closed, a chain
 * of Invoke calls starts. After 10 seconds it saves other_stuck as yes, then shows two lines of
 * black text 10 seconds apart, then reloads the current level 60 seconds after that. endStart
 * stops the chain from starting twice.
 */
using UnityEngine;

public class stuckEnding : MonoBehaviour {
	public bool endStart;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerStay (Collider other) {
		if(other.gameObject.name == "Player"  && GameObject.Find("caveDoor").gameObject.GetComponent<openCaveDoor>().doorIsClosed && endStart == false){
			Invoke("end", 10f);
			endStart = true;
		}
	}
	void Update () {
	}
	public virtual void end () {
		GameObject.Find("Player").gameObject.GetComponent<saveSystem>().save("other_stuck","yes");
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("Why did I do it?", 2.5f);
		Invoke("say", 10f);
	}
	public virtual void say () {
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I guess that's how I'll die.", 2.5f);
		Invoke("showCredits", 60f);
	}
	public virtual void showCredits (){
		Application.LoadLevel(Application.loadedLevel);
	}
}
