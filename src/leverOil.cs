/*
 * This is a one-shot oil lever: an "E: EXTRACT OIL" prompt appears within 1.4 units while the
 * lever is targeted and unused. Pressing Interact sets used, which blocks any later press, starts
 * the arm animation in Update, and schedules callbacks with Invoke by method name. Counting from
 * the press, breakSound runs at 8.7 s, tryExtract at 12 s, meaningless at 17 s, reportCom at 22.5
 * s and onRadio at 26.5 s. Each text step hides damageCamImage while its black text shows and
 * restores it through ableCamImage after the text's duration.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class leverOil : MonoBehaviour
{
	public float distance;
	public Text adviceText;
	public object target;
	public bool allowUse;
	public bool used;
	public bool animShow;
	public GameObject damageCamImage;

	// Use this for initialization
	void Start()
	{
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
		
		if(distance <= 1.4f && target != null && GameObject.Find((string)target).gameObject.name == this.gameObject.name && used == false)
		{
			adviceText.text = "E: EXTRACT OIL";
			adviceText.enabled = true;
			allowUse = true;
		}
		else
		{
			// If the target is another object that has an attributes component, nothing changes. A
			// null target, or one without attributes, hides the text and clears allowUse.
			if(target != null && !(GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null))
			{
				if(!(distance <= 1.4f))
				{
					if(GameObject.Find((string)target).gameObject.name == this.gameObject.name)
					{
						adviceText.enabled = false;
						allowUse = false;
					}
				}
			}
			else
			{
				adviceText.enabled = false;
				allowUse = false;
			}
		}
		if(animShow == true)
		{
			// The arm turns toward a lower z at 200 degrees per second, then snaps to exactly 95
			// so the overshoot of the last frame is removed. For example, starting from a z of 175
			// it takes about 0.4 s.
			if(GameObject.Find("leverArmOil").gameObject.transform.eulerAngles.z > 95)
			{
				GameObject.Find("leverArmOil").gameObject.transform.Rotate(0, 0, Time.deltaTime * -200);
			}
			else
			{
				animShow = false;
				GameObject.Find("leverArmOil").gameObject.transform.eulerAngles = new Vector3
				(
					GameObject.Find("leverArmOil").gameObject.transform.eulerAngles.x,
					GameObject.Find("leverArmOil").gameObject.transform.eulerAngles.y, 95
				);
			}
		}

		if(Input.GetButtonDown("Interact") && allowUse == true && used == false)
		{
			adviceText.enabled = false;
			used = true;
			animShow = true;
			this.gameObject.GetComponent<AudioSource>().Play();
			GameObject.Find("pumpsSound").gameObject.GetComponent<AudioSource>().Play();
			// Invoke looks these callbacks up by name, so renaming a method breaks the chain
			// without a compile error.
			Invoke("breakSound", 8.7f);
			Invoke("tryExtract", 12);
		}
	}
	
	// Effects ---------------------------------------------------------------------------
	
	public virtual void tryExtract()
	{
		damageCamImage.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("We were wrong...\nThere is no oil.", 3.5f);
		// The image comes back after 3.5 s, which leaves it visible for 1.5 s before meaningless
		// hides it again.
		Invoke("ableCamImage", 3.5f);
		Invoke("meaningless", 5);
	}
	
	public virtual void meaningless()
	{
		damageCamImage.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("All these deaths were meaningless.", 4);
		Invoke("ableCamImage", 4);
		Invoke("reportCom", 5.5f);
	}
	
	public virtual void reportCom()
	{
		damageCamImage.active = false;
		GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("I must report to the command.", 3);
		Invoke("ableCamImage", 3);
		Invoke("onRadio", 4);
	}
	
	public virtual void ableCamImage()
	{
		damageCamImage.active = true;
	}
	
	public virtual void breakSound()
	{
		GameObject.Find("pumpsSound2").gameObject.GetComponent<AudioSource>().Play();
	}
	
	public virtual void onRadio()
	{
		GameObject.Find("morseRadio").gameObject.GetComponent<AudioSource>().Play();
		// This is the last step of the chain; it sets ableUse on the micActive object's component.
		GameObject.Find("micActive").gameObject.GetComponent<micActive>().ableUse = true;
	}
}
