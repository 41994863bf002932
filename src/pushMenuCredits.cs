/*
 * Opens the credits view. showCredits locks every main menu button, plays the camera-in and
 * buttons-left animations, builds the credits object from the creditsObject prefab under the
 * camera and starts its credit script. turnOn then unlocks the back button two seconds later.
 * pushCreditsBackMenuButton reverses these steps and destroys the created object.
 */
using UnityEngine;

[System.Serializable]
public class pushMenuCredits : MonoBehaviour
{
    public bool ableInterract = true;
    public GameObject creditsObject;
    // Use this for initialization
    public virtual void Start () {
		
	}
    public virtual void Update()
    {

    }
    public virtual void showCredits()
    {
        if (ableInterract)
        {
            ((creditsMenuButton)gameObject.GetComponent(typeof(creditsMenuButton))).ableInterract = false;
            ((pushMenuCredits)gameObject.GetComponent(typeof(pushMenuCredits))).ableInterract = false;
            ((menuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(menuStartButton))).ableInterract = false;
            ((pushMenuStartButton)GameObject.Find("ButtonStart").gameObject.GetComponent(typeof(pushMenuStartButton))).ableInterract = false;
            ((menuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(menuOptionsButton))).ableInterract = false;
            ((pushMenuOptionsButton)GameObject.Find("ButtonOptions").gameObject.GetComponent(typeof(pushMenuOptionsButton))).ableInterract = false;
            ((pushForgetMenuButton)GameObject.Find("ButtonClear").gameObject.GetComponent(typeof(pushForgetMenuButton))).ableInterract = false;
            ((creditsMenuButton)gameObject.GetComponent(typeof(creditsMenuButton))).ableSlideLeft = false;
            ((creditsMenuButton)gameObject.GetComponent(typeof(creditsMenuButton))).ableSlideRight = true;
            GameObject.Find("MainCamera").gameObject.GetComponent<Animator>().Play("menuCameraIn");
            GameObject.Find("Buttons").gameObject.GetComponent<Animator>().Play("menuButtonsLeft");
            GameObject go;
            // A fresh copy is made on each opening, since closing the credits destroys it.
            go = Object.Instantiate<GameObject>(creditsObject);
            go.gameObject.transform.parent = GameObject.Find("MainCamera").gameObject.transform;
            // This is set after parenting, so the text sits 20 units straight ahead of the camera
            // in its local space, whatever the camera's pose.
            go.gameObject.transform.localPosition = new Vector3(0, 0, 20);
            // The clone is renamed before the lookups below, which find it by the name
            // CreditsBody; Instantiate would otherwise give it a name ending in (Clone).
            go.gameObject.name = "CreditsBody";
            ableInterract = false;
            ((credit)GameObject.Find("CreditsBody").gameObject.GetComponent(typeof(credit))).ableShow = true;
            // The coroutine runs on this button's component rather than on the credits object, so
            // it stops if this button object is deactivated or destroyed.
            StartCoroutine(((credit)GameObject.Find("CreditsBody").gameObject.GetComponent(typeof(credit))).creditScript());
            Invoke("turnOn", 2);
        }
    }
    public virtual void turnOn()
    {
        ((creditsBackMenuButton)GameObject.Find("ButtonCreditsBack").gameObject.GetComponent(typeof(creditsBackMenuButton))).ableInterract = true;
        ((pushCreditsBackMenuButton)GameObject.Find("ButtonCreditsBack").gameObject.GetComponent(typeof(pushCreditsBackMenuButton))).ableInterract = true;
    }
}
