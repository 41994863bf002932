/*
 * While moveMilkAble is set, spins milkTruth about Y at 10 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateMilk : MonoBehaviour {
	public bool moveMilkAble;

    public virtual void Start() {}

    public virtual void Update() {
		if (moveMilkAble)
		GameObject.Find("milkTruth").transform.Rotate(0, Time.deltaTime * 10, 0);
	}
}
