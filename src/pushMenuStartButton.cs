/*
 * Starts the game from the menu. load locks the button, then starts the fade coroutine and the
 * background load of the scene named Class at the same moment. loadingScreen fades a full-screen
 * image in while slowing the Leaves particles and lowering the whiteCube audio. It then shows the
 * loading text and hands over to loadingAnimation, which cycles dots for as long as it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class pushMenuStartButton : MonoBehaviour
{
    public bool ableInterract = true;
    public GameObject loadingSheet;
    public GameObject loadingText;
    public bool isLoading = false;
    public GameObject cam;
    public virtual IEnumerator loadingScreen()
    {
        loadingSheet.active = true;
        ((customCursor)cam.gameObject.GetComponent(typeof(customCursor))).enabled = false;
        print("stage1");
        // Each pass adds 0.005 to alpha, so from alpha 0 the loop runs about 200 times with at
        // least 0.01 s between passes. Particle speed and volume drop 0.002 per pass, about 0.4 in
        // total.
        while (((Image)loadingSheet.GetComponent(typeof(Image))).color.a <= 1)
        {
            var leavesMain = ((ParticleSystem)GameObject.Find("Leaves").gameObject.GetComponent(typeof(ParticleSystem))).main;
            leavesMain.simulationSpeed = ((ParticleSystem)GameObject.Find("Leaves").gameObject.GetComponent(typeof(ParticleSystem))).main.simulationSpeed - 0.002f;
            
            float alpha = ((Image)loadingSheet.GetComponent(typeof(Image))).color.a + 0.005f;
            Color color = ((Image)loadingSheet.GetComponent(typeof(Image))).color;
            color.a = alpha;
            ((Image)loadingSheet.GetComponent(typeof(Image))).color = color;
            GameObject.Find("whiteCube").gameObject.GetComponent<AudioSource>().volume = GameObject.Find("whiteCube").gameObject.GetComponent<AudioSource>().volume - 0.002f;
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(1);
        loadingText.active = true;
        // loadingAnimation never exits by itself; it stops only when this object is disabled or
        // destroyed, such as when the new scene replaces this one.
        StartCoroutine(loadingAnimation());
        isLoading = true;
    }
    public virtual IEnumerator loadingAnimation()
    {
        // Each cycle clears the text, then adds one dot per second up to four, holding each state
        // for one second.
        while (true)
        {
            ((Text)loadingText.GetComponent(typeof(Text))).text = "";
            yield return new WaitForSeconds(1);
            ((Text)loadingText.GetComponent(typeof(Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(((Text)loadingText.GetComponent(typeof(Text))).text, ".");
            yield return new WaitForSeconds(1);
            ((Text)loadingText.GetComponent(typeof(Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(((Text)loadingText.GetComponent(typeof(Text))).text, ".");
            yield return new WaitForSeconds(1);
            ((Text)loadingText.GetComponent(typeof(Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(((Text)loadingText.GetComponent(typeof(Text))).text, ".");
            yield return new WaitForSeconds(1);
            ((Text)loadingText.GetComponent(typeof(Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(((Text)loadingText.GetComponent(typeof(Text))).text, ".");
            yield return new WaitForSeconds(1);
        }
    }
    public virtual void load()
    {
        if (ableInterract)
        {
            ableInterract = false;
            StartCoroutine(loadingScreen());
            // The load runs alongside the fade and its operation is not held, so the scene
            // switches as soon as loading finishes, whether or not the fade is done.
            var async = SceneManager.LoadSceneAsync("Class");
        }
    }
    public virtual void Start()
    {

    }
    public virtual void Update()
    {

    }
}
