/// <summary>
/// Lets the player pull a lever when standing within 1.5 units and aiming at it, as reported by
/// mainScript.target. Each pull toggles switchStage between 0 and 1, plays the matching animation
/// and swaps the metallic values of two reel materials. A switching flag blocks further pulls for
/// 0.5 seconds.
/// </summary>
[System.Serializable]
public class leverTrain : UnityEngine.MonoBehaviour {
    public float distance;
    public UnityEngine.UI.Text adviceText;
    public object target;
    public bool switching;
    public int switchStage;
    public bool allowSwitch;
    public UnityEngine.Material reelMat1;
    public UnityEngine.Material reelMat2;
    public bool ableUse;
    public bool touched;
    public virtual void Start() {
        adviceText = UnityEngine.GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
        // clock1 is hidden at startup.
        UnityEngine.GameObject.Find("clock1").gameObject.active = false;
    }
    public virtual void Update() {
        distance = UnityEngine.Vector3.Distance(UnityEngine.GameObject.Find("Player").gameObject.transform.position, gameObject.transform.position);
        target = mainScript.target;
        bool inReach = false;
        if (!(distance > 1.5f)) {
            // target is read as an object name and looked up with Find; the prompt shows only
            // while ableUse is true.
            if (target != null && UnityEngine.GameObject.Find((string)target).gameObject.name == gameObject.name && ableUse) {
                adviceText.text = "E: PULL";
                adviceText.enabled = true;
                allowSwitch = true;
                inReach = true;
            }
        }
        if (!inReach) {
            // Out of reach or not aimed at: the prompt is hidden if nothing is targeted or the
            // target has no attributes component. Otherwise it is hidden only when the player is
            // beyond 1.5 units but still aiming at this lever.
            bool hide = target == null || UnityEngine.GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null;
            if (!hide && !(distance <= 1.5f)) {
                hide = UnityEngine.GameObject.Find((string)target).gameObject.name == gameObject.name;
            }
            if (hide) {
                adviceText.enabled = false;
                allowSwitch = false;
            }
        }
        if (UnityEngine.Input.GetButtonDown("Interact") && allowSwitch && !switching) {
            touched = true;
            // The coroutine changes switchStage before its first yield, so the flag is set after
            // the stage has already toggled.
            StartCoroutine(switchLever(switchStage));
            switching = true;
        }
    }
    public virtual System.Collections.IEnumerator switchLever(object stage) {
        // From 0, the pull raises the stage to 1 and makes reelMat1 fully metallic; from any other
        // value, it lowers the stage and reverses the two materials.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stage, 0)) {
            gameObject.GetComponent<UnityEngine.Animator>().Play("leverPull_1");
            switchStage++;
            reelMat1.SetFloat("_Metallic", 1f);
            reelMat2.SetFloat("_Metallic", 0.75f);
        } else {
            gameObject.GetComponent<UnityEngine.Animator>().Play("leverPull_2");
            switchStage--;
            reelMat1.SetFloat("_Metallic", 0.75f);
            reelMat2.SetFloat("_Metallic", 1f);
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        switching = false;
    }
}
