/*
 * When the Player enters this trigger below 20 fps, a message is shown through mainScript, at most
 * once.
 */
using UnityEngine;

[System.Serializable]
public class godSaveFps : MonoBehaviour
{
	public bool shown;
	public float fps;
	
	void Start()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Player" && shown == false && fps < 20)
		{
			GameObject.Find("Player").gameObject.GetComponent<mainScript>().showBlackText("God, save my frame rate.", 2.5f);
			shown = true;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// For example, a deltaTime of 0.1 s gives 10 fps.
		fps = 1.0f / Time.deltaTime;
	}
}
