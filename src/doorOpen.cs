/*
 * Slides the object along its own x axis at 1.75 units per second after openDoor is called,
 * stopping once local x reaches -0.78.
 */
using UnityEngine;

[System.Serializable]
public class doorOpen : MonoBehaviour
{
	public bool open;
	public void Start()
	{
	}
	public void Update()
	{
		if (open == true)
		{
			if (transform.localPosition.x > -0.78f)
			{
				transform.Translate(new Vector3(-1.75f*Time.deltaTime, 0, 0));
			}
			else if (transform.localPosition.x <= 0.78f)
			{
				open = false;
			}
		}
	}
	public  void openDoor()
	{
		open = true;
		GetComponent<AudioSource> ().Play();
	}
}
