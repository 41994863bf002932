/*
 * Quits the application when exit is called while ableInterract is set.
 */
using UnityEngine;

[System.Serializable]
public class pushMenuOptionsButton : MonoBehaviour
{
    public bool ableInterract = true;
    public bool settingsWndow = false;
    public bool ableSlideLeft = false;
    public bool ableSlideRight = false;
    public bool ableSlideSettingsRight = false;
    public GameObject settings;
    // Use this for initialization
    public virtual void Start () {
		
	}
    public virtual void Update()
    {
    }
    public virtual void exit()
    {
        if (ableInterract)
        {
            // Application.Quit has no effect while running inside the Unity editor.
            Application.Quit();
        }
    }

}
