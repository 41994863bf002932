/*
 * Closes the credits view. showCredits locks both button components on this object, plays the
 * camera-out and buttons-right animations and runs the credits text off. Two seconds later, turnOn
 * unlocks the main menu buttons and destroys the credits object. It reverses
 * pushMenuCredits.showCredits, which creates the object named CreditsBody that every lookup here
 * finds by name.
 */
using UnityEngine;

[System.Serializable]
public class pushCreditsBackMenuButton : MonoBehaviour
{
    public bool ableInterract = true;
    public float startPoint;
    public virtual void Start () {
		
	}
    public virtual void Update()
    {

    }
    public virtual void showCredits()
    {
        // The flag is cleared at once, and pushMenuCredits.turnOn is what sets it back, so clicks
        // during the transition are ignored.
        if (ableInterract)
        {
            ((creditsBackMenuButton)gameObject.GetComponent(typeof(creditsBackMenuButton))).ableInterract = false;
            ((pushCreditsBackMenuButton)gameObject.GetComponent(typeof(pushCreditsBackMenuButton))).ableInterract = false;
            ((creditsBackMenuButton)gameObject.GetComponent(typeof(creditsBackMenuButton))).ableSlideLeft = false;
            ((creditsBackMenuButton)gameObject.GetComponent(typeof(creditsBackMenuButton))).ableSlideRight = true;
            GameObject.Find("MainCamera").gameObject.GetComponent<Animator>().Play("menuCameraOut");
            GameObject.Find("Buttons").gameObject.GetComponent<Animator>().Play("menuButtonsRight");
            ((credit)GameObject.Find("CreditsBody").gameObject.GetComponent(typeof(credit))).ableShow = false;
            if(((credit)GameObject.Find("CreditsBody").gameObject.GetComponent(typeof(credit))).hide == false)
            {
                // If the credits text is still showing, the off animation starts at the mirror of
                // the current point. With the current state 30% through (normalizedTime 0.3),
                // creditsTextOff begins at 0.7, so the text leaves from where it is instead of
                // jumping.
                startPoint = GameObject.Find("CreditsBody").gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
                GameObject.Find("CreditsBody").gameObject.GetComponent<Animator>().Play("creditsTextOff", 0, 1 - startPoint);
            }
            else
            {
                GameObject.Find("CreditsBody").gameObject.GetComponent<Animator>().Play("creditsTextOff");
            }
            ableInterract = false;
            // The two-second delay gives creditsTextOff time to play before turnOn destroys
            // CreditsBody.
            Invoke("turnOn", 2);
        }
    }
    public virtual void turnOn()
    {
        ((creditsMenuButton)GameObject.Find("ButtonCredits").gameObject.GetComponent(typeof(creditsMenuButton))).ableInterract = true;
        ((pushMenuCredits)GameObject.Find("ButtonCredits").gameObject.GetComponent(typeof(pushMenuCredits))).ableInterract = true;
        ((menuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(menuStartButton))).ableInterract = true;
        ((pushMenuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(pushMenuStartButton))).ableInterract = true;
        ((menuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(menuOptionsButton))).ableInterract = true;
        ((pushMenuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(pushMenuOptionsButton))).ableInterract = true;
        ((pushForgetMenuButton)GameObject.Find("ButtonClear").gameObject.GetComponent(typeof(pushForgetMenuButton))).ableInterract = true;
        // Destroying it leaves no old CreditsBody for the next pushMenuCredits.showCredits lookup
        // to find by name.
        UnityEngine.Object.Destroy(GameObject.Find("CreditsBody").gameObject);
        
    }
}
