/*
 * open plays the Animator state openAnimation on this same object.
 */
using System;
using UnityEngine;

[Serializable]
public class underSmallDoor : MonoBehaviour
{
	public virtual void open()
	{
		gameObject.GetComponent<Animator>().Play("openAnimation");
	}
}
