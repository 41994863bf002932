/*
 * Holds only a public canOpen flag, false by default.
 */
using UnityEngine;

[System.Serializable]
public class attributes : MonoBehaviour
{
	public bool canOpen = false;
	
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
}
