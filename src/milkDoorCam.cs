/*
 * Acts as a trigger zone that teleports the player to a paired portalEnd. This happens only when
 * the player is not already marked as teleported and the doorOut component on doorWithTeleport
 * reports ableTeleport. On a jump, it moves the player and marks both this zone and the
 * destination's milkDoorCam as teleported. It then sets the layer of walls' children to 13 or 12
 * depending on toWhite, and turns the briks1 and briks2 box colliders into triggers. Leaving a
 * zone clears that zone's flag and makes the brick colliders solid again.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public class milkDoorCam : MonoBehaviour
{
	public Vector3 playerPosStart;

	public GameObject player;

	public float distance;

	public float multiplerZ;

	public float nearMult;

	public GameObject portalEnd;

	public GameObject portalRoom;

	/// <summary>
	/// Set on both ends of a jump and cleared when the player leaves this trigger, so an arrival
	/// cannot immediately fire the destination's teleport back.
	/// </summary>
	public bool teleported;

	public FirstPersonController controller;

	public GameObject walls;

	public bool toWhite;

	public GameObject doorWithTeleport;

	public virtual void Start()
	{
		player = GameObject.Find("Player").gameObject;
		playerPosStart = player.gameObject.transform.position;
		controller = GameObject.Find("Player").gameObject.GetComponent<FirstPersonController>();
	}

	public virtual void Update()
	{
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// portalEnd must carry a milkDoorCam and doorWithTeleport a doorOut, since both components
		// are read here.
		if (other.gameObject.name == "Player" && !teleported && ((doorOut)doorWithTeleport.gameObject.GetComponent(typeof(doorOut))).ableTeleport)
		{
			IEnumerator enumerator;
			IEnumerator enumerator2;
			// The position is copied one axis at a time, with y placed 0.5 below portalEnd.
			// Example: portalEnd at (10, 2, 5) puts the player at (10, 1.5, 5).
			Vector3 position2 = player.gameObject.transform.position;
			position2.x = portalEnd.gameObject.transform.position.x;
			player.gameObject.transform.position = position2;
			Vector3 position3 = player.gameObject.transform.position;
			position3.y = portalEnd.gameObject.transform.position.y - 0.5f;
			player.gameObject.transform.position = position3;
			Vector3 position4 = player.gameObject.transform.position;
			position4.z = portalEnd.gameObject.transform.position.z;
			player.gameObject.transform.position = position4;
			teleported = true;
			((milkDoorCam)portalEnd.gameObject.GetComponent(typeof(milkDoorCam))).teleported = true;
			if (toWhite)
			{
				// Enumerating a Transform yields only its direct children, so only the first level
				// under walls changes layer: 13 when toWhite is set, otherwise 12.
				enumerator = UnityRuntimeServices.GetEnumerator(walls.gameObject.transform);
				while (enumerator.MoveNext())
				{
					object obj = enumerator.Current;
					if (!(obj is Transform))
					{
						obj = RuntimeServices.Coerce(obj, typeof(Transform));
					}
					Transform transform = (Transform)obj;
					transform.gameObject.layer = 13;
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
			else
			{
				enumerator2 = UnityRuntimeServices.GetEnumerator(walls.gameObject.transform);
				while (enumerator2.MoveNext())
				{
					object obj2 = enumerator2.Current;
					if (!(obj2 is Transform))
					{
						obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
					}
					Transform transform2 = (Transform)obj2;
					transform2.gameObject.layer = 12;
					UnityRuntimeServices.Update(enumerator2, transform2);
				}
			}
			// As triggers, the brick colliders no longer block movement; OnTriggerExit restores
			// them.
			GameObject.Find("briks1").gameObject.GetComponent<BoxCollider>().isTrigger = true;
			GameObject.Find("briks2").gameObject.GetComponent<BoxCollider>().isTrigger = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			// Re-arms this zone once the player is fully outside it.
			teleported = false;
			GameObject.Find("briks1").gameObject.GetComponent<BoxCollider>().isTrigger = false;
			GameObject.Find("briks2").gameObject.GetComponent<BoxCollider>().isTrigger = false;
		}
	}

	public virtual void Main()
	{
	}
}
