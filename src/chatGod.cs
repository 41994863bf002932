/*
 * Runs a branching conversation shown on a TextMesh, where the player answers by pressing a red or
 * a blue button in the world. Entering the trigger starts the first line, moves a door object and
 * swaps the music. While inside the trigger, looking at a button shows its advice, and pressing
 * Interact sinks that button and calls getAnswer one second later. getAnswer picks the next line
 * from the current text plus the chosen colour, and changeText then raises and relights both
 * buttons before canPush lets the player answer again. Most end lines call escapeRoom to move the
 * door back further, while the two red answers to the last offer instead run a loading counter and
 * a timed word sequence on a second camera, then reload the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class chatGod : MonoBehaviour
{
    /// <summary>
    /// Set on the first Player entry so the greeting, door shift and music change happen only once.
    /// </summary>
    public bool entered;
    public TextMesh godText;
    public AudioClip newBackground, choirBackground;
    public AudioSource bgMusic;
    public Text adviceText;
    /// <summary>
    /// Copied each frame from mainScript.target and compared by value with the button object names.
    /// </summary>
    public object target;
    /// <summary>
    /// canPush gates every press; it is cleared while a line is changing and while a press is being
    /// answered.
    /// </summary>
    public bool allowPushRed, allowPushBlue, pushRed, pushBlue, unPushRed, unPushBlue, canPush;
    /// <summary>
    /// Held as object: answerType is "red" or "blue", the advice fields hold the "E: " prompts, and
    /// hideButtons is compared with a boxed true, so its initial null counts as false.
    /// </summary>
    public object answerType, blueAdvice, redAdvice, hideButtons;
    /// <summary>
    /// Bit 8 set, which selects only layer 8.
    /// </summary>
    public LayerMask blackCullingMask = 1 << 8;
    public Array words = new Array();
    public GameObject cam1;
    public GameObject cam2;
    public bool escape;
    /// <summary>
    /// Cleared by theTruth so the loading counter in loadTruth stops rewriting the text.
    /// </summary>
    public bool ableChangePescent = true;

	// Use this for initialization
	public void Start ()
    {
        // Uses the Player's own music source, so the volume fades below act on the same
        // AudioSource that mainScript plays through.
        bgMusic = (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).bgMusic;
        cam1.gameObject.SetActive(true);
        cam2.gameObject.SetActive(false);
	}

    /// <summary>
    /// Unity runs this as a coroutine, so the waits below delay only this entry sequence.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && !entered)
        {
            StartCoroutine(changeText("Hello.", "Where am I?", "Who are you?"));
            // Shifts the door 6 units along local x; escapeRoom later moves it 12.5 back, a net
            // change of -6.5.
            GameObject.Find("blackDoorClose").gameObject.transform.localPosition = new Vector3(GameObject.Find("blackDoorClose").gameObject.transform.localPosition.x + 6, GameObject.Find("blackDoorClose").gameObject.transform.localPosition.y, GameObject.Find("blackDoorClose").gameObject.transform.localPosition.z);
            entered = true;
            // Mutes the current music, then after one second starts the choir at volume 0.
            StartCoroutine((GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).muteMusic());
            yield return new WaitForSeconds(1);
            (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).playBgMusic(choirBackground, 0);
            // Fades in by 0.005 every 0.2 s until reaching 0.05; from 0 that is ten steps, about
            // two seconds.
            while (bgMusic.volume < 0.05f)
            {
                bgMusic.volume += 0.005f;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Only acts while canPush is set, so no advice appears while a line is changing.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player" && canPush)
        {
            // Looking at a button shows its advice and allows only that button; looking elsewhere
            // hides the advice and blocks both.
            if (object.Equals(target, "red_button"))
            {
                adviceText.text = redAdvice as string;
                adviceText.enabled = true;
                allowPushRed = true;
                allowPushBlue = false;
            }else if (object.Equals(target, "blue_button"))
            {
                adviceText.text = blueAdvice as string;
                adviceText.enabled = true;
                allowPushBlue = true;
                allowPushRed = false;
            }else
            {
                adviceText.enabled = false;
                allowPushRed = false;
                allowPushBlue = false;
            }
        }
    }

    // Update is called once per frame
    public void Update ()
    {
        // Refreshed before the input check so the allow flags set in OnTriggerStay match what the
        // player is looking at.
        target = mainScript.target;
		if (Input.GetButtonDown("Interact"))//button press
        {
			if (allowPushRed && canPush)
            {
                adviceText.enabled = false;
                allowPushRed = false;
                allowPushBlue = false;

                pushRed = true;
                answerType = "red";
                GameObject.Find("red_button").gameObject.GetComponent<AudioSource>().Play();
                // Cleared at once so a second press, or the blue check just below, cannot fire in
                // the same frame or before the reply.
                canPush = false;
                // The one-second delay lets the button sink before the next line starts.
                Invoke("getAnswer", 1);                
            }

            if (allowPushBlue && canPush)
            {
                adviceText.enabled = false;
                allowPushRed = false;
                allowPushBlue = false;

                pushBlue = true;
                answerType = "blue";
                GameObject.Find("blue_button").gameObject.GetComponent<AudioSource>().Play();
                canPush = false;
                Invoke("getAnswer", 1);
            }

        }
                
        // The button moves down 0.4 units per second until its local y drops below 0.26, and both
        // lights go dark while it moves; then the flag clears.
        if (pushRed && !(GameObject.Find("red_button").gameObject.transform.localPosition.y < 0.26f))
        {
            GameObject.Find("red_button").gameObject.transform.Translate(new Vector3(0, -0.4f, 0) * Time.deltaTime);
            GameObject.Find("red_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
            GameObject.Find("blue_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
        }
        else if (pushRed) pushRed = false;

        // Raising moves up 0.4 units per second until local y reaches 0.35, so a button pressed to
        // about 0.26 needs roughly a quarter second to come back.
        if (unPushRed && !(GameObject.Find("red_button").gameObject.transform.localPosition.y >= 0.35f))
        {
            GameObject.Find("red_button").gameObject.transform.Translate(new Vector3(0, 0.4f, 0) * Time.deltaTime);
        }
        else if (unPushRed) unPushRed = false;

        if (pushBlue && !(GameObject.Find("blue_button").gameObject.transform.localPosition.y < 0.26f))
        {
            GameObject.Find("blue_button").gameObject.transform.Translate(new Vector3(0, -0.4f, 0) * Time.deltaTime);
            GameObject.Find("red_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
            GameObject.Find("blue_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
        }
        else if (pushBlue) pushBlue = false;

        if (unPushBlue && !(GameObject.Find("blue_button").gameObject.transform.localPosition.y >= 0.35f))
        {
            GameObject.Find("blue_button").gameObject.transform.Translate(new Vector3(0, 0.4f, 0) * Time.deltaTime);
        }
        else if (unPushBlue) unPushBlue = false;

        // Lowers both stands 0.5 units per second until stand1 goes below -3.2.
        if (object.Equals(hideButtons, true) && !(GameObject.Find("stand1").gameObject.transform.localPosition.y < -3.2f))
        {
            GameObject.Find("stand1").gameObject.transform.Translate(new Vector3(0, -0.5f, 0) * Time.deltaTime);
            GameObject.Find("stand2").gameObject.transform.Translate(new Vector3(0, -0.5f, 0) * Time.deltaTime);
        }
        else if(!(GameObject.Find("stand1").gameObject.transform.localPosition.y > -3.2f))
        {
            // This branch runs on any frame where stand1 is at or below -3.2, whatever hideButtons
            // was.
            hideButtons = false;
            canPush = true;
        }
	} 

    /// <summary>
    /// Each new line starts by blocking presses; buttonOn clears the block about 0.4 s later.
    /// </summary>
    public IEnumerator changeText(object text, object bAdvice, object rAdvice)
    {
        canPush = false;
        godText.text = text as string;
        GameObject.Find("godText").gameObject.GetComponent<AudioSource>().Play();
        // The "E: " prefix is added before the empty check, so that check must reset both fields
        // to stop a bare "E: " prompt from showing.
        blueAdvice = "E: " + bAdvice;
        redAdvice = "E: " + rAdvice;
        // End lines pass two empty strings, which leaves both advice prompts blank.
        if (object.Equals(bAdvice, string.Empty) && object.Equals(rAdvice, string.Empty))
        {
            blueAdvice = string.Empty;
            redAdvice = string.Empty;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(buttonOn());
    }

    /// <summary>
    /// Raises and relights both buttons; the 0.2 s wait keeps presses blocked while they start to
    /// move.
    /// </summary>
    public IEnumerator buttonOn()
    {
        unPushRed = true;
        unPushBlue = true;
        GameObject.Find("red_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
        GameObject.Find("blue_button").gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.blue);
        yield return new WaitForSeconds(0.2f);
        canPush = true;
    }

	/// <summary>
	/// Reads the displayed text as the dialogue state, so any change to a line's wording must match
	/// here and in every changeText call that sets it. For example "Hello." with red gives
	/// "Hello.&amp;red", which leads to "Does it really matter?". Keys with no match, such as the
	/// loading text, change nothing.
	/// </summary>
	public void getAnswer()
    {
        string combination = godText.text + "&" + answerType;
        if(combination == "Hello.&blue" || combination == "Hello.&red")
        {
            StartCoroutine(changeText("Does it really matter?", "I think so.", "Maybe not."));
        }
        else if(combination == "Does it really matter?&blue" || combination == "Does it really matter?&red")
        {
            StartCoroutine(changeText("What are you doing?", "I'm searching for milk.", "I don't know."));
        }
        else if(combination == "What are you doing?&blue")
        {
            StartCoroutine(changeText("Do you really think milk exist?", "Absolutely.", "Not sure."));
        }
         else if(combination == "What are you doing?&red")
        {
            StartCoroutine(changeText("Who knows then?", "No one.", "Everybody but me."));
        }
        else if (combination == "Who knows then?&blue")
        {
            StartCoroutine(changeText("Do you want to know?", "I'll find out myself.", "Tell me."));
        }
        else if(combination == "Do you really think milk exist?&blue")
        {
            StartCoroutine(changeText("So where is it?", "Don't know yet.", "It's not important."));
        }
        else if(combination == "Do you really think milk exist?&red")
        {
            StartCoroutine(changeText("But you'll keep searching it?", "Yes.", "It makes less sense now."));
        }
        else if (combination == "So where is it?&blue")
        {
            StartCoroutine(changeText("Then go and find out.", string.Empty, string.Empty));
            // escapeRoom runs at once while changeText shows the closing line; empty advice keeps
            // the buttons silent.
            escapeRoom();
        }
        else if (combination == "So where is it?&red")
        {
            StartCoroutine(changeText("I agree.", string.Empty, string.Empty));
            escapeRoom();
        }
        else if(combination == "But you'll keep searching it?&blue")
        {
            StartCoroutine(changeText("How naive.", string.Empty, string.Empty));
            escapeRoom();
        }
        else if (combination == "But you'll keep searching it?&red" || combination == "Who knows then?&red")
        {
            // Two paths reach the same offer, and it reuses the answers of "Do you want to know?",
            // so both lines share the outcomes below.
            StartCoroutine(changeText("I can tell you the truth.", "I'll find out myself.", "Tell me."));
        }
        else if (combination == "Do you want to know?&blue" || combination == "I can tell you the truth.&blue")
        {
            StartCoroutine(changeText("Go ahead.", string.Empty, string.Empty));
            escapeRoom();
        }
        else if (combination == "Do you want to know?&red" || combination == "I can tell you the truth.&red")
        {
            // This branch starts no changeText, so canPush stays false and the stands are sent
            // down instead.
            StartCoroutine((GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).muteMusic());
            StartCoroutine(loadTruth());
            hideButtons = true;
        }
    }
    /// <summary>
    /// After 1.5 s this counts 0 to 100 every 0.084 s, about 8.5 s. theTruth starts at the same
    /// moment and waits 9.6 s, so the counter normally finishes before "100%" is written.
    /// </summary>
    public IEnumerator loadTruth()
    {
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(theTruth());
        canPush = false;
        (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).playBgMusic(newBackground, 0.125f);
        for (int i = 0; i <= 100; i++)
        {
            if (!ableChangePescent) break;
            godText.text = "Loading truth: " + i + "%";
            yield return new WaitForSeconds(0.084f);
        }
    }

    /// <summary>
    /// Switches to the second camera and lets the milk object move, then shows each word through
    /// mainScript for the current pause, followed by an equal wait.
    /// </summary>
    public IEnumerator theTruth()
    {
        yield return new WaitForSeconds(9.6f);
        ableChangePescent = false;
        godText.text = "100%";
        cam1.gameObject.SetActive(false);
        cam2.gameObject.SetActive(true);
        (GameObject.Find("milkTruth").gameObject.GetComponent(typeof(rotateMilk)) as rotateMilk).moveMilkAble = true;
        words[0] = "Obsession.";
        words[1] = "Wish.";
        words[2] = "Purpose.";
        words[3] = "Culmination.";
        words[4] = "Addiction.";
        words[5] = "It's all pointless.";
        words[6] = "I forgot my target.";
        words[7] = "Maybe I've never had a target?";
        words[8] = "Is it my weakness?";
        words[9] = "I can't accept this truth.";
        words[10] = "I need to know.";
        // The pause shrinks by 1.25 while above 0.5: 1, 0.8, 0.64, 0.512, then 0.4096 from the
        // fifth word on.
        float pause = 1;
        for(int i = 0; i < 11; i++)
        {
            (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).showBlackText(words[i], pause);
            yield return new WaitForSeconds(pause);
            (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).crosshair.enabled = false;
            yield return new WaitForSeconds(pause);
            if (!(pause <= 0.5f)) pause /= 1.25f;
        }

        (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).showBlackText("Useless.", 2);
        yield return new WaitForSeconds(2);
        (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).crosshair.enabled = false;
        yield return new WaitForSeconds(1);
        (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).showBlackText("The single answer is", 2);
        yield return new WaitForSeconds(2);
        (GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).crosshair.enabled = false;
        yield return new WaitForSeconds(1);
        // Reloads the active scene, which resets every field of this component.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Plays the opening sound, moves the door 12.5 units back along local x and mutes the music;
    /// escape records that this path was taken.
    /// </summary>
    public void escapeRoom()
    {
        GameObject.Find("doorEmptyOpen").gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("blackDoorClose").gameObject.transform.localPosition = new Vector3(GameObject.Find("blackDoorClose").gameObject.transform.localPosition.x - 12.5f, GameObject.Find("blackDoorClose").gameObject.transform.localPosition.y, GameObject.Find("blackDoorClose").gameObject.transform.localPosition.z); 
        StartCoroutine((GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript)) as mainScript).muteMusic());
        escape = true;
    }
}
