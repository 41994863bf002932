/*
 * Spins this object about its local y axis at 30 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class recordRoll : MonoBehaviour
{
    public virtual void Start()
    {

    }
    public virtual void Update()
    {
        this.gameObject.transform.Rotate(0, Time.deltaTime*30, 0);
    }
}
