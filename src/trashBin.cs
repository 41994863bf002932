/*
 * Lets the player use a trash bin when it is targeted within 1.2 units. If the floppy drive holds
 * the disk named diplomaDisk, using the bin spawns an OSdisk copy resting in the bin, labelled
 * DIPLOMA, and clears the drive's disk name. Otherwise a message shows for 2.5 seconds and the bin
 * becomes usable again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class trashBin : MonoBehaviour {
	public Text adviceText;
	public bool used;
	public bool allow;
	public object target;
	public float distance;
	public GameObject OSdisk;

	public void  Start (){
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	public void  Update (){
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position,this.gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, this.gameObject.name) && used == false &&distance<=1.2f){
			adviceText.text="E: USE";
			adviceText.enabled=true;
			allow=true;
		}else if(!object.Equals(target, this.gameObject.name)){
			allow=false;
		}else if(GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null || distance >1.2f && object.Equals(target, this.gameObject.name)){
			allow=false;
			adviceText.enabled=false;
		}
		if(Input.GetButtonDown("Interact")&&allow==true&&used==false){
			adviceText.enabled=false;
			StartCoroutine(useBin());
		}
	}
	
	public IEnumerator  useBin (){
		// Set first so Interact presses during the wait are ignored; it is reset only in the
		// no-trash branch.
		used=true;
		if((GameObject.Find("FloppyDrive").gameObject.GetComponent(typeof(diskReader)) as diskReader).disk_name!="diplomaDisk"){
			(GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).showBlackText("I have no trash.",2.5f);
			yield return new WaitForSeconds(2.5f);
			used=false;
		}else{
			GameObject nowSpawned = Instantiate(OSdisk, this.gameObject.transform.position, this.gameObject.transform.rotation);
			nowSpawned.transform.parent = this.gameObject.transform;
			nowSpawned.transform.localPosition = new Vector3(0.05f,0.6145f,0);
			nowSpawned.transform.localEulerAngles= new Vector3(-4.288f,247,4.648f);
			nowSpawned.layer = LayerMask.NameToLayer("library");
			nowSpawned.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text="DIPLOMA";
			// Without the Rigidbody, physics no longer moves the disk from the pose set above; its
			// computerDisk gets the shared advice text and its took flag set.
			Destroy(nowSpawned.GetComponent(typeof(Rigidbody)) as Rigidbody);
			(nowSpawned.GetComponent(typeof(computerDisk)) as computerDisk).adviceText=adviceText;
			(nowSpawned.GetComponent(typeof(computerDisk)) as computerDisk).took=true;
			// The drive's disk name is cleared next, so a second use falls into the no-trash
			// branch.
			nowSpawned.GetComponent<AudioSource>().Play();
			(GameObject.Find("FloppyDrive").gameObject.GetComponent(typeof(diskReader)) as diskReader).disk_name=string.Empty;
		}
	}
}
