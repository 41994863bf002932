/*
 * Every frame, sets the Light on the same object to a color with negative red, green and blue.
 */
using System;
using UnityEngine;

[Serializable]
public class darkness : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		((Light)gameObject.GetComponent(typeof(Light))).color = new Color(-0.4f, -0.4f, -0.4f, 1f);
	}

	public virtual void Main()
	{
	}
}
