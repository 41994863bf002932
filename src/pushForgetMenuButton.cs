/*
 * Opens the clear confirmation window. askWindow slides clearWindow in and turns off interaction
 * on this button and on the start, options and credits buttons, so while the window is up those
 * buttons ignore input.
 */
using UnityEngine;

[System.Serializable]
public class pushForgetMenuButton : MonoBehaviour
{
    public bool ableInterract = true;
    public GameObject clearWindow;
    // Use this for initialization
    public virtual void Start () {
		
	}
    public virtual void Update()
    {

    }
    public virtual void askWindow()
    {
        // The flag is cleared just below, and pushCreditsBackMenuButton.turnOn sets it back to
        // true.
        if (ableInterract)
        {
            // clearWindow must be assigned and carry an Animator, or this line throws before any
            // button is locked.
            clearWindow.gameObject.GetComponent<Animator>().Play("clearWindowIn");
            ((pushForgetMenuButton)gameObject.GetComponent(typeof(pushForgetMenuButton))).ableInterract = false;
            ((forgetMenuButton)gameObject.GetComponent(typeof(forgetMenuButton))).ableSlideRight = true;
            ((pushMenuCredits)GameObject.Find("ButtonCredits").gameObject.GetComponent(typeof(pushMenuCredits))).ableInterract = false;
            ((creditsMenuButton)GameObject.Find("ButtonCredits").gameObject.GetComponent(typeof(creditsMenuButton))).ableInterract = false;
            ((menuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(menuStartButton))).ableInterract = false;
            ((pushMenuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(pushMenuStartButton))).ableInterract = false;
            ((menuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(menuOptionsButton))).ableInterract = false;
            ((pushMenuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(pushMenuOptionsButton))).ableInterract = false;
        }
    }
}
