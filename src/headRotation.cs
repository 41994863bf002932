/// <summary>
/// While ableLook is set, this object turns each physics step toward the Player on the horizontal
/// plane only.
/// </summary>
[System.Serializable]
public class headRotation : UnityEngine.MonoBehaviour {
    public bool ableLook;
    public UnityEngine.GameObject target;
    public float speed;
    public virtual void Start() {
        target = UnityEngine.GameObject.Find("Player").gameObject;
        speed = 0.01f;
    }
    public virtual void FixedUpdate() {
        if (ableLook) {
            float deltaX = target.transform.position.x - transform.position.x;
            // With no Y difference, the object turns only around the vertical axis and never tilts
            // up or down.
            float deltaY = 0;
            float targetZ = target.transform.position.z;
            UnityEngine.Vector3 direction;
            UnityEngine.Quaternion lookRotation;
            UnityEngine.Vector3 ownPosition = transform.position;
            direction = new UnityEngine.Vector3(deltaX, deltaY, targetZ - ownPosition.z);
            lookRotation = UnityEngine.Quaternion.LookRotation(direction);
            // t is Time.time times speed, not a per-step fraction; at speed 0.01 it reaches 1
            // after 100 seconds, and from then on the rotation snaps straight to the target.
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, lookRotation, UnityEngine.Time.time * speed);
        }
    }
}
