/*
 * Shows an E: READ prompt when the player's target is this object and lies within 1.5 units. On
 * Interact, it sends this object's text once to mainScript.showBlackText. The static target
 * mirrors mainScript.target every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class read : MonoBehaviour
{
    public Text adviceText;
    public bool aby = false;
    public bool allow = false;
    [System.NonSerialized]
    public static object target;
    public float distance;
    public string text;

    public virtual void Start()
    {
        adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
    }
    public virtual void Update()
    {
        distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
        target = mainScript.target;
        // A distance of 1.5 still counts as in range, while 1.51 does not; once aby is set, the
        // prompt never comes back through this branch.
        if ((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, this.gameObject.name)
            && !(this.aby) 
            && !(distance > 1.5f)))
        {
            adviceText.text = "E: READ";
            adviceText.enabled = true;
            allow = true;
        }
        else
        {
            // When another object is targeted, only allow is cleared and the prompt is left as it
            // is.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, this.gameObject.name))
            {
                allow = false;
            }
            else
            {
                // Hides the prompt when the target object lacks an attributes component or the
                // player has moved beyond 1.5 units.
                if (((attributes)GameObject.Find((string)target).gameObject.GetComponent(typeof(attributes)) == null 
                    || !(distance <= 1.5f) 
                    && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(target, this.gameObject.name)))
                {
                    allow = false;
                    adviceText.enabled = false;
                }
            }
        }
        if((Input.GetButtonDown("Interact") == true) && allow && !(this.aby))
        {
            adviceText.enabled = false;
            this.aby = true;
            readIt(text);
        }
    }
    public virtual void readIt(object text)
    {
        ((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).showBlackText(text, 2.5f);
    }
}
