/*
 * A component with no behaviour, because its Start, Update and Main bodies are all empty.
 */
using System;
using UnityEngine;

[Serializable]
public class denyAutoLoad : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
