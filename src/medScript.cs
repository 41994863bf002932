/*
 * Two seconds after starting, it lets the main camera render every layer, enables its
 * ColorCorrectionCurves effect and deactivates its own GameObject. While it is active, the Player
 * entering its trigger shows one corridor object and hides the other, chosen by isLeft.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;
[System.Serializable]
public class medScript : MonoBehaviour
{
    public      bool            isLeft;
    public      GameObject      leftCor;
    public      GameObject      rightCor;
    public      LayerMask       everythingCullingMask;
    public medScript()
    {
        // -1 sets every bit, so the mask covers all layers.
        everythingCullingMask = -1;
    }
    public virtual IEnumerator Start ()
    {
        yield return new WaitForSeconds(2);
        Camera.main.cullingMask = everythingCullingMask;
        ((ColorCorrectionCurves)Camera.main.GetComponent(typeof(ColorCorrectionCurves))).enabled = true;
        gameObject.active = false;
    }

    public virtual void Update ()
    {
    }

    public virtual void OnTriggerEnter ( Collider other )
    {
        if((other.gameObject.name) == "Player")
        {
            if (isLeft)
            {
                leftCor.active = true;
                rightCor.active = false;
            }
            if(!isLeft)
            {
                leftCor.active = false;
                rightCor.active = true;
            }
        }
    }

}
