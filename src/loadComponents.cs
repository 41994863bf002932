/*
 * Activates this object's children one at a time, spreading them evenly over timeForLoading. A
 * nested loader takes its parent's per-child interval as its own total. For example, 3 s over 6
 * children gives 0.5 s each, so a nested loader with 5 children uses 0.1 s each.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadComponents : MonoBehaviour
{
	public float timeForLoading;
	public float interval;
	
	void Start()
	{
		if(!(transform.parent == null) && !(transform.parent.GetComponent<loadComponents>() == null))
		{
			timeForLoading = transform.parent.GetComponent<loadComponents>().interval;
		}
		// With no children the quotient is not finite, but the loop never reads it.
		interval = (timeForLoading / transform.childCount);
		StartCoroutine(loadComponentsFunc());
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public virtual IEnumerator loadComponentsFunc()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			// Children with denyAutoLoad stay inactive but still use up their time slot.
			if(transform.GetChild(i).gameObject.GetComponent<denyAutoLoad>() == null)
			{
				transform.GetChild(i).gameObject.active = true;
			}
			yield return new WaitForSeconds(interval);
		}
	}
}
