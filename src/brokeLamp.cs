/*
 * When the player first enters this object's trigger, the lamp goes dark, swaps which of its first
 * two children is active and plays its sound. From then on, Update turns the two door objects each
 * frame until the first door's rotation y reaches zero, then silences two loudspeakers and
 * destroys the library object.
 */
using UnityEngine;
using System;

[Serializable]
public class brokeLamp : MonoBehaviour
{
	public bool broken;
	public bool closWarDoors;
	
	public void Start()
	{
		Material oldMat = this.gameObject.GetComponent<MeshRenderer>().material;
		this.gameObject.GetComponent<MeshRenderer>().material = new Material(oldMat);
	}
	
	public void Update()
	{
		if (closWarDoors)
		{
			// rotation.y is a quaternion component, not an angle; while it is above zero the doors
			// turn at 100 degrees per second in opposite directions.
			if (GameObject.Find("door1ToWar").gameObject.transform.rotation.y > (float)0)
			{
				GameObject.Find("door1ToWar").gameObject.transform.Rotate((float)0, Time.deltaTime * -100, (float)0);
				GameObject.Find("door2ToWar").gameObject.transform.Rotate((float)0, Time.deltaTime * 100, (float)0);
			}
		}

		if (closWarDoors)
		{
			if (GameObject.Find("door1ToWar").gameObject.transform.rotation.y <= (float)0)
			{
				closWarDoors = false;
				GameObject.Find("loudspeaker_lo1").gameObject.GetComponent<AudioSource>().volume = (float)0;
				GameObject.Find("loudspeaker_lo2").gameObject.GetComponent<AudioSource>().volume = (float)0;
				UnityEngine.Object.Destroy(GameObject.Find("library"));
			}
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player" && !broken)
		{
			broken = true;
			breakIt();
			closWarDoors = true;
		}
	}
	
	public void breakIt()
	{
		this.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
		this.gameObject.transform.GetChild(0).gameObject.active = true;
		this.gameObject.transform.GetChild(1).gameObject.active = false;
		this.gameObject.GetComponent<AudioSource>().Play();
	}
}
