/*
 * Makes a collectible trophy tied to the Steam achievement ACHIEVEMENT_ plus achiveNum; if that
 * achievement is already unlocked, Start destroys the trophy. Otherwise a take prompt appears when
 * the player's targeted collider is this one within useDistance. Taking plays a sound, hides the
 * first child and unlocks the achievement, then destroys the object half a second later. Unlocking
 * also grants ACHIEVEMENT_WASTE when achievements 1 to 16 all read as unlocked.
 */
using UnityEngine;
using System.Collections;
using Steamworks;
using UnityEngine.UI;

public class trophy3d : MonoBehaviour {
	public Collider targetObj;
	public float distance;
	public float useDistance;
	public bool allowUse;
	public bool nowAbleUse=true;
	public bool used;
	public Text adviceText;
	public string achiveNum;

	public void  Start (){
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
		if (SteamManager.Initialized) {
    	}
		if (checkLastAchive("ACHIEVEMENT_"+achiveNum) == true)
			Destroy(this.gameObject);
	}

	public void  Update (){
		targetObj=(Collider)(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).targetObj;
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position,this.gameObject.transform.position);
		if(targetObj==this.gameObject.GetComponent<Collider>() && distance<=useDistance && nowAbleUse==true){
			allowUse=true;
			adviceText.text="E: TAKE";
			adviceText.enabled=true;
		}else if(targetObj == null || targetObj.GetComponent(typeof(attributes))== null || distance >useDistance && targetObj==this.gameObject.GetComponent<Collider>()){
			adviceText.enabled=false;
		}
		if(targetObj!=this.gameObject.GetComponent<Collider>()){
			allowUse=false;
		}
		if(Input.GetButtonDown("Interact")&&allowUse==true && !used){
			allowUse=false;
			nowAbleUse=false;
			// The guard requires !used, so this always sets it to true and the trophy is taken
			// once.
			used=!used;
			adviceText.enabled=false;
			StartCoroutine(take());
		}
	}

	public IEnumerator  take (){
		this.gameObject.GetComponent<AudioSource>().Play();
		this.gameObject.transform.GetChild(0).gameObject.active=false;
		UnlockAchievement();
		// Destroying only after 0.5 seconds lets the pickup sound play that long.
		yield return new WaitForSeconds(0.5f);
		Destroy(this.gameObject);
	}

	public void  UnlockAchievement(){
		SteamUserStats.SetAchievement("ACHIEVEMENT_"+achiveNum);
		SteamUserStats.StoreStats();
		bool allToken = true;
		// i runs from 1 to 16, so sixteen numbered achievements must all be unlocked.
		for(int i = 1; i<17; i++){
			if(checkLastAchive("ACHIEVEMENT_"+i) == false) allToken=false;
		}
		if(allToken==true){
			SteamUserStats.SetAchievement("ACHIEVEMENT_WASTE");
			SteamUserStats.StoreStats();
		}
	}

	public bool  checkLastAchive( string achive ){
		bool unlocked = false;
		SteamUserStats.GetAchievement (achive, out unlocked);
		return unlocked;
	}
}
