/// <summary>
/// Lets the player knock on a door when standing within 1.4 units and aiming at it, using the same
/// shared prompt text as the lever. A knock plays a sound from the first child, then two seconds
/// later plays the opening animation on the object named PsyDoor. The opened flag allows only one
/// knock.
/// </summary>
[System.Serializable]
public class psyDoorScript : UnityEngine.MonoBehaviour {
    public float distance;
    public UnityEngine.UI.Text adviceText;
    public object target;
    public bool allowOpen;
    public bool opened;
    public virtual void Start() => adviceText = UnityEngine.GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
    public virtual void Update() {
        distance = UnityEngine.Vector3.Distance(UnityEngine.GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
        target = mainScript.target;
        bool inReach = false;
        if (!(distance > 1.4f)) {
            // The prompt appears only if the target's name matches this object and the door has
            // not been knocked yet.
            if (target != null && UnityEngine.GameObject.Find((string)target).gameObject.name == gameObject.name && !opened) {
                adviceText.text = "E: KNOCK THE DOOR";
                adviceText.enabled = true;
                allowOpen = true;
                inReach = true;
            }
        }
        if (!inReach) {
            // The prompt is hidden when there is no target, when the target lacks an attributes
            // component, or when the player is beyond 1.4 units while still aiming here.
            bool hide = target == null || UnityEngine.GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null;
            if (!hide && !(distance <= 1.4f)) {
                hide = UnityEngine.GameObject.Find((string)target).gameObject.name == gameObject.name;
            }
            if (hide) {
                adviceText.enabled = false;
                allowOpen = false;
            }
        }
        if (UnityEngine.Input.GetButtonDown("Interact") && allowOpen && !opened) {
            StartCoroutine(open());
            adviceText.enabled = false;
        }
    }
    public virtual System.Collections.IEnumerator open() {
        // opened is set before the wait, so the prompt and a second knock stay blocked during the
        // two-second delay.
        opened = true;
        gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.AudioSource>().Play();
        yield return new UnityEngine.WaitForSeconds(2f);
        UnityEngine.GameObject.Find("PsyDoor").gameObject.GetComponent<UnityEngine.Animator>().Play("officeDoor");
    }
    /// <summary>
    /// Plays only the closing animation; opened stays true, so the knock prompt does not return.
    /// </summary>
    public virtual void close() => UnityEngine.GameObject.Find("PsyDoor").gameObject.GetComponent<UnityEngine.Animator>().Play("officeDoorClose");
}
