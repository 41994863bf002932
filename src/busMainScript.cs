/*
 * Plays the bus's door animations through its Animator. When isLate is set, late closes the doors,
 * waits two seconds, drives off, and then calls wandering on the wanderZone object.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class busMainScript : MonoBehaviour
{
	public bool isLate;

	public virtual void defaultopenDoors ()
	{
		gameObject.GetComponent<Animator>().Play("openDoors");
	}

	public virtual IEnumerator late ()
	{
		if (isLate == true)
		{
			gameObject.GetComponent<Animator>().Play("closeDoors");
			yield return new WaitForSeconds(2);
			while (Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position) < 200)
			{
				// The bus moves 10 units per second along its local z axis, scaled by frame time,
				// until it is 200 units from Player.
				gameObject.transform.Translate(new Vector3(0, 0, 10) * Time.deltaTime);
				yield return null;
			}
			((wanderZone)GameObject.Find("wanderZone").gameObject.GetComponent(typeof(wanderZone))).wandering();
		}
	}
}
