/*
 * Drives an elevator that the player shakes loose by jumping inside its trigger. Each jump counted
 * in fallShake shakes the camera and raises fall. While the camShake flag allow is set, Update
 * moves the cabin and two ElevatorPuzzle parts at speeds chosen by fall. The fourth jump starts a
 * long drop, after which largeFallEnd snaps the cabin to its final height, moves the cave lamps,
 * destroys the upper level objects and schedules parentNull to release the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class puzzleJump : MonoBehaviour
{
    public bool allowJump = false;
    public int fall = 0;
    /// <summary>
    /// Holds a bool, set true on entering the trigger and after each jump cooldown; it is typed
    /// object, so Update compares it with true by value.
    /// </summary>
    public object jumpAble;
    public bool blocker = false;
    public bool inCollision = false;
    public GameObject blockerObject;
    public GameObject disableObject;
    public GameObject disableObject2;
    public GameObject disableObject3;
    public GameObject ableObject;
    public int rand;
    public AudioClip newBackground;
    public bool elevatorLended = false;
    public GameObject caveRoofSmallPlate;
    public bool loadProcess;

    public virtual void Start()
    {

    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            jumpAble = true;
            inCollision = true;
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            jumpAble = false;
            inCollision = false;
        }
    }
    public virtual void Update()
    {
        // A press needs jumpAble true, which turns false here and back on in ableJump 0.6 s later,
        // so presses count at most once per 0.6 s unless re-entering the trigger re-arms it
        // sooner.
        if (Input.GetButtonDown("Jump") && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(jumpAble, true))
        {
            jumpAble = false;
            // fallShake runs 0.3 s after the press and counts the jump only if the player is still
            // inside the trigger then.
            Invoke("fallShake", 0.3f);
            Invoke("ableJump", 0.6f);
        }
        // While the shake flag is set, branches 1 to 3 move the cabin along its local -z axis
        // faster with each jump: 0.5, 0.7 and 0.8 units per second.
        if ((((fall == 1) && ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).allow)))
        {
            GameObject.Find("elevatorPuzzleCabin").gameObject.transform.Translate(new Vector3(0, 0, -0.5f) * Time.deltaTime);
            blockerObject.active = true;
            // This is guarded so that the additive load of scene index 5 and the music mute happen
            // once, even though this branch runs every frame.
            if(!loadProcess)
            {
                loadProcess = true;
                SceneManager.LoadSceneAsync(5, LoadSceneMode.Additive);
                StartCoroutine(((mainScript)GameObject.Find("Player").gameObject.GetComponent(typeof(mainScript))).muteMusic());
            }
            GameObject.Find("ElevatorPuzzle").gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.Translate(new Vector3(0.9f, 0, 0) * Time.deltaTime);
        }
        if ((((fall == 2) && ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).allow)))
        {
            GameObject.Find("elevatorPuzzleCabin").gameObject.transform.Translate(new Vector3(0, 0, -0.7f) * Time.deltaTime);
        }
        if ((((fall == 3) && ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).allow)))
        {
            GameObject.Find("elevatorPuzzleCabin").gameObject.transform.Translate(new Vector3(0, 0, -0.8f) * Time.deltaTime);
            GameObject.Find("ElevatorPuzzle").gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.Translate(new Vector3(0.3f, 0, 0) * Time.deltaTime);
            GameObject.Find("ElevatorPuzzle").gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.Translate(new Vector3(0.4f, 0, 0) * Time.deltaTime);
        }
        // Counts above 4 also land here, since fall keeps growing on later jumps.
        if ((((fall >= 4) && ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).allow)))
        {
            // The 9 units per second drop stops once local y reaches -45.6, the same height
            // largeFallEnd snaps to.
            if ((((GameObject.Find("elevatorPuzzleCabin").gameObject.transform.localPosition.y > -45.6f))))
            {
                GameObject.Find("elevatorPuzzleCabin").gameObject.transform.Translate(new Vector3(0, 0, -9) * Time.deltaTime);
                GameObject.Find("ElevatorPuzzle").gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.Translate(new Vector3(-0.05f, 0, 0) * Time.deltaTime);
                GameObject.Find("ElevatorPuzzle").gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.Translate(new Vector3(-0.02f, 0, 0) * Time.deltaTime);
            }
        }
        // After landing, the cabin turns about its local y axis at 50 degrees per second until its
        // local x euler angle reads 272 or more.
        if (((elevatorLended && !(GameObject.Find("elevatorPuzzleCabin").gameObject.transform.localEulerAngles.x >= 272))))
        {
            GameObject.Find("elevatorPuzzleCabin").gameObject.transform.Rotate(0, Time.deltaTime*(-50), 0);
        }
    }
    public virtual void fallShake()
    {
        if (inCollision)
        {
            fall++;
            // Jumps 1 to 3 give a 0.3 s shake, with the cabin sound at a random pitch between 0.8
            // and 1.2.
            if (fall < 4)
            {
                ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).start(0.3f);
                GameObject.Find("elevatorPuzzleCabin").gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
                GameObject.Find("elevatorPuzzleCabin").gameObject.GetComponent<AudioSource>().Play();
            }
            else
            {
                // blocker makes the long fall fire once; later jumps still raise fall but do
                // nothing here.
                if(blocker == false)
                {
                    blocker = true;
                    ((camShake)GameObject.Find("FirstPersonCharacter").gameObject.GetComponent(typeof(camShake))).start(5);
                    GameObject.Find("elevatorPuzzleCabin").gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
                    GameObject.Find("elevatorPuzzleCabin").gameObject.GetComponent<AudioSource>().Play();
                    GameObject.Find("jumpCillider").gameObject.GetComponents<AudioSource>()[0].Play();
                    Invoke("largeFallEnd", 4.8f);
                }
            }
        }
    }
    public virtual void ableJump()
    {
        jumpAble = true;
    }
    public virtual void largeFallEnd()
    {
        // Setting this starts the cabin's turn in Update.
        elevatorLended = true;
        var lamp1Position = GameObject.Find("lampCenterCave1").gameObject.transform.GetChild(0).gameObject.transform.localPosition;
        lamp1Position.z = 0.5f;
        GameObject.Find("lampCenterCave1").gameObject.transform.GetChild(0).gameObject.transform.localPosition = lamp1Position;
        var lamp2Position = GameObject.Find("lampCenterCave2").gameObject.transform.GetChild(0).gameObject.transform.localPosition;
        lamp2Position.z = -0.5f;
        GameObject.Find("lampCenterCave2").gameObject.transform.GetChild(0).gameObject.transform.localPosition = lamp2Position;
        var lamp3Position = GameObject.Find("lampCenterCave3").gameObject.transform.GetChild(0).gameObject.transform.localPosition;
        lamp3Position.z = 0.5f;
        GameObject.Find("lampCenterCave3").gameObject.transform.GetChild(0).gameObject.transform.localPosition = lamp3Position;
        var cabinPosition = GameObject.Find("elevatorPuzzleCabin").gameObject.transform.localPosition;
        // Snaps to the exact height the drop in Update stops at, whether or not the cabin got
        // there in time.
        cabinPosition.y = -45.6f;
        GameObject.Find("elevatorPuzzleCabin").gameObject.transform.localPosition = cabinPosition;
        GameObject.Find("jumpCillider").gameObject.GetComponents<AudioSource>()[1].Play();
        blockerObject.active = false;
        Invoke("parentNull", 0.2f);
        // Each object destroyed below must still exist, since a null result from Find makes the
        // .gameObject access throw.
        Object.Destroy(GameObject.Find("teleportedCoridor").gameObject);
        Object.Destroy(GameObject.Find("cafeteria").gameObject);
        Object.Destroy(GameObject.Find("ElevatorTop").gameObject);
        Object.Destroy(GameObject.Find("classroom").gameObject);
        Object.Destroy(GameObject.Find("corridor_0").gameObject);
    }
    public virtual void musicOn()
    {
        GameObject.Find("caveFloor").gameObject.GetComponent<AudioSource>().Play();
    }
    public virtual void parentNull()
    {
        // Assigning a parent keeps world position, so passing through caveBunker and then null
        // leaves the player unparented where it stands.
        GameObject.Find("Player").gameObject.transform.parent = GameObject.Find("caveBunker").gameObject.transform;
        GameObject.Find("Player").gameObject.transform.parent = null;
        GameObject.Find("caveRoofSmallPlate").gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.active = true;
        GameObject.Find("caveFloor").gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("caveRoof").gameObject.GetComponent<AudioSource>().Play();
    }
}
