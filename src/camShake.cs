/*
 * While allow is true, each frame moves the object's local position by a random offset between min
 * and max on every axis. When the shake ends, the position saved as the shake began is restored.
 * start shakes for a set number of seconds. Shake leaves timeLeft at 0, which skips the countdown,
 * so that shake runs until stopShake.
 */
using UnityEngine;

[System.Serializable]
public class camShake : MonoBehaviour
{
	public float min;
	public float max;
	public bool allow;
	private float timeLeft;
	private bool shaking;
	private Vector3 restPosition;

	public void Update()
	{
		if (allow == true && timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			allow = timeLeft > 0;
		}
		if (allow == true)
		{
			if (!shaking)
			{
				shaking = true;
				restPosition = transform.localPosition;
			}
			transform.localPosition = restPosition + new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max));
		}
		else
		{
			timeLeft = 0;
			if (shaking == true)
			{
				shaking = false;
				transform.localPosition = restPosition;
			}
		}
	}

	public void start(float seconds)
	{
		timeLeft = seconds;
		allow = true;
	}

	public void Shake()
	{
		timeLeft = 0;
		allow = true;
	}

	public void stopShake()
	{
		timeLeft = 0;
		allow = false;
	}
}
