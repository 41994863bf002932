/*
 * At startup, labels each TextMesh named doorSign1 to doorSign39 with a number built from the
 * current time.
 */
using UnityEngine;
using System;

[System.Serializable]
public class doorSignScript : MonoBehaviour
{
	public DateTime date = System.DateTime.Now;
	public void Start()
	{
		// For example, day 5, 14:20 gives 50000 + 14000 + 200 = 64200, and the sign with index i
		// shows 64200 + i.
		int value = date.Day*10000 + date.Hour*1000 + date.Minute*10;
		for (int i = 1; i < 40; i++)
		{
			GameObject.Find ("doorSign"+i).gameObject.GetComponent<TextMesh>().text = (value+i).ToString();
		}
	}
	public void Update()
	{
	}
}
