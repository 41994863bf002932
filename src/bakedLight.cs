/*
 * Deactivates its own GameObject as soon as Start runs.
 */
using UnityEngine;

[System.Serializable]
public class bakedLight : MonoBehaviour
{
	public void Start ()
	{
		this.gameObject.active = false;
	}
	
	public void Update ()
	{
	}
}
