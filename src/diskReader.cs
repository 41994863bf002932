/*
 * Runs a computer that takes a disk: each frame Update measures the player's distance and compares
 * mainScript.target with this object's name to decide whether to offer an insert prompt. Pressing
 * Interact then starts a chain of coroutines that all write to computerText: startOS spawns and
 * seats the disk, the boot animations follow, and the school path continues with lesson_1.
 * lesson_4 hands off to diploma, and both the diploma and war boot paths end in warAlert. warAlert
 * and Start set the shared openWarDoors flag, which Update reads to swing the two war doors open.
 * Two save flags read in Start can open the doors at once and set skiped, so warAlert does
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class diskReader : MonoBehaviour
{
    /// <summary>
    /// Must be non-empty for the insert prompt to appear; startOS and the boot choice treat the
    /// value "war" specially and anything else as the school disk.
    /// </summary>
    public string disk_name;
    /// <summary>
    /// Player-to-computer distance, recomputed every frame in Update; 0.8 is the insert range and
    /// 1.2 the range used when deciding whether to hide the prompt.
    /// </summary>
    public float distance;
    public Text adviceText;
    /// <summary>
    /// Holds whatever mainScript.target holds this frame, and is used as a GameObject name, so it
    /// is cast to string before every GameObject.Find.
    /// </summary>
    public object target;
    /// <summary>
    /// Set only while the insert prompt is offered, and required, together with !working, for
    /// Interact to start startOS.
    /// </summary>
    public bool allowPut;
    public bool allowPull;
    public bool took;
    /// <summary>
    /// Set just before startOS starts, so later frames cannot start a second insertion while the
    /// first is running.
    /// </summary>
    public bool working;
    public GameObject OSdisk;
    /// <summary>
    /// Only the spawned computerDisk's insertAnimation flag is set in this class; this field itself
    /// is never read here.
    /// </summary>
    public bool insertAnimation;
    public TextMesh computerText;
    /// <summary>
    /// While true, Update turns door1ToWar and door2ToWar each frame and clears the flag once
    /// door1's yaw reaches 110 degrees.
    /// </summary>
    public bool openWarDoors;
    /// <summary>
    /// True when Start found both save flags set; warAlert then skips its whole alarm.
    /// </summary>
    public bool skiped;
    public virtual void Start()
    {
        // Both save keys must read exactly "yes"; any other value, including a missing key, takes
        // the else branch and leaves the alarm active.
        if ((GameObject.Find("Player").gameObject.GetComponent<saveSystem>().read("med_root_girl") == "yes" && GameObject.Find("Player").gameObject.GetComponent<saveSystem>().read("med_root_milk") == "yes"))
        {
            openWarDoors = true;
            skiped = true;
            // Opens the small door and, through openWarDoors, the war doors as soon as the scene
            // starts, so that the state matches the saved progress.
            GameObject.Find("smallDoor").gameObject.GetComponent<underSmallDoor>().open();
        }
        else
            skiped = false;
        // Looked up by the object name "advice"; Update and the coroutines reuse this reference,
        // and startOS also hands it to the spawned disks.
        adviceText = GameObject.Find("advice").gameObject.GetComponent<Text>();
    }

    public virtual void Update()
    {
        // Tracks whether this frame already showed the prompt, so the hide logic below cannot
        // switch it back off in the same frame.
        bool offered = false;
        // Finds the player by name every frame; a scene without an object named "Player" makes
        // this throw a NullReferenceException.
        distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
        target = mainScript.target;
        // Written as a negated comparison, so a distance of exactly 0.8 still counts as close
        // enough.
        if (!(distance > 0.8f))
        {
            // GameObject.Find looks up the target's name and compares the found object's name with
            // this object's name, so any other object with the same name also counts as a match.
            if (target != null && GameObject.Find((string)target).gameObject.name == this.gameObject.name && !working && disk_name != string.Empty)
            {
                adviceText.text = "E: INSERT DISK";
                adviceText.enabled = true;
                allowPut = true;
                offered = true;
            }
        }
        if (!offered)
        {
            // RuntimeServices.EqualityOperator compares the object-typed target with a string, so
            // a null target simply counts as not equal.
            if (!RuntimeServices.EqualityOperator(target, this.gameObject.name))
                allowPut = false;
            else
            {
                // The prompt is hidden unless the targeted object carries an attributes component
                // and one of the two checks below clears this flag.
                bool hideAdvice = true;
                if (!(GameObject.Find((string)target).gameObject.GetComponent<attributes>() == null))
                {
                    // Between 0.8 and 1.2 units, keeping hideAdvice false leaves the prompt's
                    // current state alone instead of switching it off.
                    if (distance <= 1.2f)
                    {
                        hideAdvice = false;
                    }
                    else
                    {
                        if (!(GameObject.Find((string)target).gameObject.name == this.gameObject.name))
                        {
                            hideAdvice = false;
                        }
                    }
                }
                // Hiding also sets allowPull, while allowPut goes false.
                if (hideAdvice)
                {
                    adviceText.enabled = false;
                    allowPut = false;
                    allowPull = true;
                }
            }
        }
        // GetButtonDown fires only on the frame the button is pressed, so holding Interact down
        // cannot retrigger it.
        if (Input.GetButtonDown("Interact") && allowPut && !working)
        {
            adviceText.enabled = false;
            working = true;
            StartCoroutine(startOS());
        }
        // The first door turns at +100 and the second at -100 degrees per second, so they swing in
        // opposite directions. At 60 fps each frame adds about 1.67 degrees, so going from 0 to
        // 110 degrees takes roughly 1.1 seconds.
        if (openWarDoors)
            if (!(GameObject.Find("door1ToWar").gameObject.transform.rotation.eulerAngles.y >= 110))
            {
                GameObject.Find("door1ToWar").gameObject.transform.Rotate(0, Time.deltaTime * 100, 0);
                GameObject.Find("door2ToWar").gameObject.transform.Rotate(0, Time.deltaTime * -100, 0);
            }
        // eulerAngles.y is reported in the 0-360 range, so the stop test uses door1's yaw alone;
        // door2 simply stops on the same frame.
        if (openWarDoors)
            if (!(GameObject.Find("door1ToWar").gameObject.transform.rotation.eulerAngles.y < 110))
                openWarDoors = false;
    }

    public virtual IEnumerator startOS()
    {
        // The spawned disk is parented to this computer, then placed at a fixed local offset (0.38
        // forward) and turned 180 degrees so that it sits in the drive slot.
        GameObject nowSpawned = Instantiate<GameObject>(OSdisk, this.gameObject.transform.position, this.gameObject.transform.rotation);
        nowSpawned.transform.parent = this.gameObject.transform;
        nowSpawned.transform.localPosition = new Vector3(0, 0.0775f, 0.38f);
        nowSpawned.transform.localEulerAngles = new Vector3(0, 180, 0);
        nowSpawned.layer = LayerMask.NameToLayer("library");
        nowSpawned.gameObject.GetComponent<computerDisk>().insertAnimation = true;
        nowSpawned.gameObject.GetComponent<computerDisk>().took = true;
        nowSpawned.gameObject.GetComponent<computerDisk>().adviceText = adviceText;
        // This exact name is how lesson_4 later finds the disk again with GameObject.Find to call
        // launch on it.
        nowSpawned.gameObject.name = "school_os_inserted";
        // Only the spawned disk's label changes here; the school disk keeps the label from the
        // OSdisk prefab.
        if (disk_name == "war")
            nowSpawned.gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "WAR OS";
        // The sequence runs as follows: drive sound, then after 1 s the monitor sound and a white
        // emission on this object and the keyboard, then after 3 s the monitor dims. That makes
        // about 4 s of power-up before any boot text appears.
        this.gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1);
        GameObject.Find("P_Monitor").gameObject.GetComponent<AudioSource>().Play();
        this.gameObject.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1, 1,
        1, 1));
        GameObject.Find("P_Keyboard").gameObject.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(
        1, 1, 1, 1));
        yield return new WaitForSeconds(3);
        GameObject.Find("P_Monitor").gameObject.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(
        0.1f, 0.125f, 0.1f, 0.125f));
        print(disk_name);
        // Branches on the same disk_name as above: "war" boots straight into the alarm, and any
        // other name runs the school lessons.
        if (disk_name == "war")
        {
            computerText.text = "WAR OS\n";
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(load_war_OS());
        }
        else
        {
            computerText.text = "SCHOOL OS\n";
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(load_OS());
        }
    }

    /// <summary>
    /// Appends one dot every 0.2 s, 25 times, so the loading bar lasts 5 s. It then flashes the
    /// full 25-dot line once before lesson_1 starts.
    /// </summary>
    public virtual IEnumerator load_OS()
    {
        int i = 0;
        while (i < 25)
        {
            computerText.text = computerText.text + ".";
            yield return new WaitForSeconds(0.2f);
            i++;
        }
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        computerText.text = "SCHOOL OS\n.........................";
        yield return new WaitForSeconds(0.1f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(lesson_1());
    }

    /// <summary>
    /// The same 5-second, 25-dot loading bar as load_OS, but it waits 2 s on a blank screen and
    /// then starts warAlert directly, skipping all lessons.
    /// </summary>
    public virtual IEnumerator load_war_OS()
    {
        int i = 0;
        while (i < 25)
        {
            computerText.text = computerText.text + ".";
            yield return new WaitForSeconds(0.2f);
            i++;
        }
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        computerText.text = "WAR OS\n.........................";
        yield return new WaitForSeconds(0.1f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(2);
        StartCoroutine(warAlert());
    }

    /// <summary>
    /// Most steps are 0.5 s apart. The title blinks four times, then the font is raised to 400 to
    /// show "2", "+", "2", "=", "4" one at a time, then set back to 100 for the full sum.
    /// </summary>
    public virtual IEnumerator lesson_1()
    {
        GameObject.Find("P_Monitor_Speakers").gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 01";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 01";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 01";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 01";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 400;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "2";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "+";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "2";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "=";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "4";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 100;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "2 + 2 = 4";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "2 + 2 = 4";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "2 + 2 = 4";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        // Lets the keyboard accept an agreement only once the final prompt is showing, not while
        // the lesson is still animating.
        GameObject.Find("P_Keyboard").gameObject.GetComponent<keyboardAgree>().ableAgree = true;
    }

    /// <summary>
    /// Starts by clearing the screen and waiting 1 s, then uses font size 200 for the single words
    /// before returning to 100.
    /// </summary>
    public virtual IEnumerator lesson_2()
    {
        computerText.text = string.Empty;
        yield return new WaitForSeconds(1);
        GameObject.Find("P_Monitor_Speakers").gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 02";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 02";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 02";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 02";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 200;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "DOG";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "SAYS";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 100;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "DOG  SAYS\nWOOF - WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "DOG  SAYS\nWOOF - WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "DOG  SAYS\nWOOF - WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "DOG  SAYS\nWOOF - WOOF";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.45f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        // Re-enables keyboard agreement after this lesson, in the same way as lesson_1.
        GameObject.Find("P_Keyboard").gameObject.GetComponent<keyboardAgree>().ableAgree = true;
    }

    public virtual IEnumerator lesson_3()
    {
        computerText.text = string.Empty;
        yield return new WaitForSeconds(1);
        GameObject.Find("P_Monitor_Speakers").gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 03";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 03";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 03";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "LESSON 03";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        // "GOVERMENT" is shown at 125 rather than 200, a smaller size than the shorter words get,
        // before the font returns to 100 for the two-line text.
        computerText.fontSize = 200;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "OBEY";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "THE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 125;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "GOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        computerText.fontSize = 100;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "OBEY THE\nGOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "OBEY THE\nGOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.45f);
        computerText.text = "OBEY THE\nGOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "OBEY THE\nGOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "OBEY THE\nGOVERMENT";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.4f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        yield return new WaitForSeconds(0.5f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.45f);
        computerText.text = "PRESS ANY KEY\nTO AGREE";
        GameObject.Find("P_Keyboard").gameObject.GetComponent<keyboardAgree>().ableAgree = true;
    }

    /// <summary>
    /// The disk named "school_os_inserted" must exist, that is, startOS must have run; otherwise
    /// GameObject.Find returns null and the .gameObject access throws.
    /// </summary>
    public virtual IEnumerator lesson_4()
    {
        computerText.text = string.Empty;
        yield return new WaitForSeconds(1);
        GameObject.Find("FloppyDrive_speaker1").gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("school_os_inserted").gameObject.GetComponent<computerDisk>().launch();
        yield return new WaitForSeconds(1);
        computerText.text = "IMPORTANT\nDIPLOMA\n";
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(diploma());
    }

    /// <summary>
    /// Spawns a second copy of the disk prefab at local z 0.18, nearer the front than the inserted
    /// disk's 0.38, and relabels it as the diploma.
    /// </summary>
    public virtual IEnumerator diploma()
    {
        GameObject nowSpawned = Instantiate<GameObject>(OSdisk, this.gameObject.transform.position, this.gameObject.transform.rotation);
        nowSpawned.transform.parent = this.gameObject.transform;
        nowSpawned.transform.localPosition = new Vector3(0, 0.0775f, 0.18f);
        nowSpawned.transform.localEulerAngles = new Vector3(0, 180, 0);
        nowSpawned.layer = LayerMask.NameToLayer("library");
        nowSpawned.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "DIPLOMA";
        // Destroy takes effect at the end of the frame, and removing the Rigidbody keeps the
        // printed disk from falling out of its printing position.
        Destroy(nowSpawned.GetComponent<Rigidbody>());
        nowSpawned.GetComponent<computerDisk>().adviceText = adviceText;
        // took stays true while the diploma prints and is cleared only after "CONGRATS!" appears,
        // so the printed disk is released at that point.
        nowSpawned.GetComponent<computerDisk>().took = true;
        nowSpawned.GetComponent<computerDisk>().printAnimation = true;
        nowSpawned.GetComponent<computerDisk>().diskName = "diplomaDisk";
        nowSpawned.gameObject.name = "diplomaDisk";
        GameObject.Find("P_Monitor_Speakers3").gameObject.GetComponent<AudioSource>().Play();
        int i = 0;
        // 25 dots at 0.3 s each, so the diploma takes 7.5 s to print, with speaker 3 playing
        // throughout and stopped afterwards.
        while (i < 25)
        {
            computerText.text = computerText.text + ".";
            yield return new WaitForSeconds(0.3f);
            i++;
        }
        GameObject.Find("P_Monitor_Speakers3").gameObject.GetComponent<AudioSource>().Stop();
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        computerText.text = "IMPORTANT\nDIPLOMA\n.........................";
        yield return new WaitForSeconds(0.1f);
        computerText.text = string.Empty;
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("P_Monitor_Speakers2").gameObject.GetComponent<AudioSource>().Play();
        computerText.text = "CONGRATS!";
        nowSpawned.GetComponent<computerDisk>().took = false;
        // "CONGRATS!" stays on screen for 7.3 s before the alarm starts.
        yield return new WaitForSeconds(7.3f);
        StartCoroutine(warAlert());
    }

    public virtual IEnumerator warAlert()
    {
        // When skiped is set, the coroutine ends at once, because Start already opened the doors.
        if (!skiped)
        {
            GameObject.Find("alertLamp1").gameObject.transform.GetChild(0).gameObject.active = true;
            GameObject.Find("alertLamp2").gameObject.transform.GetChild(0).gameObject.active = true;
            // Index 2 assumes each lamp renderer has at least three materials; with fewer, the
            // index is out of range.
            GameObject.Find("alertLamp1").gameObject.GetComponent<Renderer>().materials[2].SetColor("_EmissionColor", Color.red);
            GameObject.Find("alertLamp2").gameObject.GetComponent<Renderer>().materials[2].SetColor("_EmissionColor", Color.red);
            GameObject.Find("loudspeaker_lo1").gameObject.GetComponent<AudioSource>().Play();
            GameObject.Find("loudspeaker_lo2").gameObject.GetComponent<AudioSource>().Play();
            GameObject.Find("doorToWar").gameObject.GetComponent<AudioSource>().Play();
            // Setting this flag hands the door animation over to Update, which runs alongside the
            // blinking loop below.
            openWarDoors = true;
            // Blinks both "WAR" titles with a period of 1 s (0.5 s on, 0.5 s off) and never exits
            // by itself; it runs only as long as this component's coroutines keep running.
            while (true)
            {
                GameObject.Find("warTitle1").gameObject.GetComponent<TextMesh>().text = "WAR";
                GameObject.Find("warTitle2").gameObject.GetComponent<TextMesh>().text = "WAR";
                yield return new WaitForSeconds(0.5f);
                GameObject.Find("warTitle1").gameObject.GetComponent<TextMesh>().text = string.Empty;
                GameObject.Find("warTitle2").gameObject.GetComponent<TextMesh>().text = string.Empty;
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
