/*
 * Lets the player swap this object's material once the box's waitIdea sets afterWait. The swap
 * arms ableRotate. When the player then targets rotateTriggerBox, dropShoes activates ableShoes
 * and, 4.5 seconds later, sets ableAdvice on the box so cleaning can begin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class cinemaLevelMenuAd : MonoBehaviour
{
	public Text adviceText;
	public object target;
	public float distance;
	public bool ableChange;
	public bool afterWait;
	public Material newAd;
	public bool ableRotate;
	public GameObject ableShoes;
	
	public virtual void Start()
	{
		adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
	}
	
	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, gameObject.name) && !(distance > 1.3f) && afterWait)
		{
			ableChange = true;
			adviceText.text = "E: CHANGE";
			adviceText.enabled = true;
		}
		else if(target == null || GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null || !(distance <= 1.3f) && object.Equals(target, gameObject.name))
		{
			ableChange = false;
			adviceText.enabled = false;
		}
		
		if(Input.GetButtonDown("Interact") && ableChange && afterWait)
		{
			gameObject.GetComponent<Renderer>().material = newAd;
			// Clearing afterWait makes the change happen once, and it also hides the prompt on
			// later frames.
			afterWait = false;
			ableRotate = true;
		}
		
		if(object.Equals(target, "rotateTriggerBox") && ableRotate)
		{
			StartCoroutine(dropShoes());
			// Destroying the trigger box stops target from matching it again, so dropShoes starts
			// only once.
			Destroy(GameObject.Find("rotateTriggerBox").gameObject);
		}
	}
	
	public virtual IEnumerator dropShoes()
	{
		ableShoes.active = true;
		yield return new WaitForSeconds(2);
		StartCoroutine((GameObject.Find("Player").gameObject.GetComponent<mainScript>()).showRetroText("It worked!", 2.5f));
		yield return new WaitForSeconds(2.5f);
		(GameObject.Find("cleaningBox").gameObject.GetComponent<cinemaLevelBox>()).ableAdvice = true;
	}
}
