/*
 * Slides the object along its own x axis at 1.75 units per second once closeDoor is called, until
 * its local x is no longer below zero.
 */
using UnityEngine;

[System.Serializable]
public class doorClose : MonoBehaviour
{
	public bool close;
	public void Start()
	{
	}
	public void Update()
	{
		if (close == true)
		{
			if (transform.localPosition.x <= 000)
			{
				transform.Translate(new Vector3 (001.75f*Time.deltaTime, 0, 0));
			}
			else if (transform.localPosition.x >= 000)
			{
				close = false;
			}
		}
	}
	/// <summary>
	/// Update reads the flag this sets, so the movement spreads over the following frames, while
	/// the attached sound plays once right away.
	/// </summary>
	public  void closeDoor()
	{
		close = true;
		GetComponent<AudioSource> ().Play();
	}
}
