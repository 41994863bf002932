using UnityEngine;
using System;

[Serializable]
public class spawn_element_list : MonoBehaviour {
	
	/// <summary>
	/// Prefab lists filled in the Inspector; this class only holds them.
	/// </summary>
	public GameObject[] piece;
	public GameObject[] l_props;
	public GameObject[] r_props;
	public GameObject[] t_props;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
