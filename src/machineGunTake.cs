/*
 * This is a machine-gun pickup that mutes music through the Player's mainScript when it starts.
 * Each frame it shows "E: TAKE" when the player is within 1.5 units and mainScript.target names
 * this object. An Interact press spawns a copy of the MachineGun prefab under
 * FirstPersonCharacter, moves chainGate and plays its sound, then destroys this pickup so it can
 * be taken only once.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class machineGunTake : MonoBehaviour
{
	public float distance;
	public Text adviceText;
	public object target;
	public bool allowTake;
	public GameObject MachineGun;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(GameObject.Find("Player").gameObject.GetComponent<mainScript>().muteMusic());
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update()
	{
		distance = Vector3.Distance
		(
			GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position
		);
		target = mainScript.target;
		
		if(distance <= 1.5f && target != null && GameObject.Find((string)target).gameObject.name == this.gameObject.name)
		{
			adviceText.text = "E: TAKE";
			adviceText.enabled = true;
			allowTake = true;
		}
		else
		{
			// allowTake is cleared on every frame that fails the check, but the text is hidden
			// only when this object is the target, so another object's prompt survives.
			allowTake = false;
			if(object.Equals(target, this.gameObject.name))
			{
				adviceText.enabled = false;
			}
		}
	
		if(Input.GetButtonDown("Interact") && allowTake == true)
		{
			adviceText.enabled = false;
			GameObject NewMachineGun = Instantiate(MachineGun);
			NewMachineGun.transform.parent = GameObject.Find("FirstPersonCharacter").gameObject.transform;
			// Setting the parent keeps the world scale by changing the local scale, so this resets
			// the copy to its scale relative to the camera object.
			NewMachineGun.transform.localScale = new Vector3(1, 1, 1);
			NewMachineGun.gameObject.name = "MachineGunPivot";
			// Only the local x of chainGate changes; y and z are kept.
			GameObject.Find("chainGate").gameObject.transform.localPosition = new Vector3(-15.5f, GameObject.Find("chainGate").gameObject.transform.localPosition.y, GameObject.Find("chainGate").gameObject.transform.localPosition.z);
			GameObject.Find("chainGate").gameObject.GetComponent<AudioSource>().Play();
			Destroy(this.gameObject);
		}
	}
}
