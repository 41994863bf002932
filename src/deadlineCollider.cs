/// <summary>
/// When the object named Tram_Blue enters this trigger, the tram's own movement is stopped and its
/// Animator takes over, playing one of two track animations chosen by the lever's switchStage. The
/// lever is then locked, the advice prompt is hidden, and psyMan.afterTask starts with the same
/// stage value. Twenty seconds later, the tram's first two audio sources and its wheel speed are
/// stopped.
/// </summary>
[System.Serializable]
public class deadlineCollider : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject tram;
    public UnityEngine.UI.Text adviceText;
    public virtual void Start() {
        tram = UnityEngine.GameObject.Find("Tram_Blue").gameObject;
        adviceText = UnityEngine.GameObject.Find("advice").gameObject.GetComponent<UnityEngine.UI.Text>();
    }
    public virtual void Update() {
    }
    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the 20-second wait below does
    /// not block the frame; any other collider does nothing.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other) {
        if (other.gameObject.name == "Tram_Blue") {
            tram.gameObject.GetComponent<trainMoving>().ableMove = false;
            tram.GetComponent<trainMoving>().speed = 0;
            tram.gameObject.GetComponent<UnityEngine.Animator>().enabled = true;
            // A switchStage of 1 (lever pulled once from 0) picks tram_way_1; 0 or any other value
            // picks tram_way_2.
            if (UnityEngine.GameObject.Find("Lever").gameObject.GetComponent<leverTrain>().switchStage == 1) {
                tram.gameObject.GetComponent<UnityEngine.Animator>().Play("tram_way_1");
            } else {
                tram.gameObject.GetComponent<UnityEngine.Animator>().Play("tram_way_2");
            }
            // Locking the lever here means the branch already chosen can no longer change.
            UnityEngine.GameObject.Find("Lever").gameObject.GetComponent<leverTrain>().ableUse = false;
            adviceText.enabled = false;
            StartCoroutine(UnityEngine.GameObject.Find("psy_chair").gameObject.GetComponent<psyMan>().afterTask(UnityEngine.GameObject.Find("Lever").gameObject.GetComponent<leverTrain>().switchStage));
            yield return new UnityEngine.WaitForSeconds(20f);
            UnityEngine.GameObject.Find("Tram_Blue").gameObject.GetComponents<UnityEngine.AudioSource>()[0].Stop();
            UnityEngine.GameObject.Find("Tram_Blue").gameObject.GetComponents<UnityEngine.AudioSource>()[1].Stop();
            UnityEngine.GameObject.Find("Tram_Blue").gameObject.GetComponent<trainMoving>().wheelSpeed = 0;
        }
    }
}
