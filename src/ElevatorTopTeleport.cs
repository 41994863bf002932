/*
 * Runs the same door, rise and additive-load sequence as the bunker ride, but for ElevatorTop.
 * Entering the trigger closes the doors, moving follows four seconds later, and teleport runs once
 * scene 4 has loaded. Here Update ends the rise itself at y 62.55 by stopping the ride sounds and
 * playing the arrival sound. teleport only resets the height, then opens the doors, frees the
 * player and destroys three scene objects captured in Start. Scene objects are looked up by name,
 * so each must be present when its step runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElevatorTopTeleport : MonoBehaviour
{
    #pragma warning disable 169 // private backing field is never used warning
    #pragma warning disable 414 // private field assigned but not used warning

    public GameObject  blocker ;
    public GameObject  deletedObject1 ;
    public GameObject  deletedObject2 ;
    public GameObject  deletedObject3 ;
    public GameObject  deletedObject4 ;
    public GameObject  deletedObject5 ;
    public bool  doorClosed ;
    public bool  ableRise ;

    public virtual void  OnTriggerEnter ( Collider other  )
    {
        // doorClosed limits the ride to one run, and only an object named Player starts it.
        if ( other . gameObject . name == "Player" && doorClosed == false )
        {
            closeDoors (  ) ;
            doorClosed = true ;
        }
    }

    public virtual void  Start ( )
    {
        // GameObject.Find only returns active objects, so cafeteria, ElevatorPuzzle and
        // teleportedCoridor must be active at Start. Keeping the references lets teleport destroy
        // them later even if they have been deactivated.
        deletedObject2 = GameObject . Find ( "cafeteria" ) . gameObject ;
        deletedObject3 = GameObject . Find ( "ElevatorPuzzle" ) . gameObject ;
        deletedObject5 = GameObject . Find ( "teleportedCoridor" ) . gameObject ;
    }

    public virtual void  Update ( )
    {
        // Rises 3 units per second along the elevator's own up axis until its local y reaches
        // 62.55.
        if ( ableRise == true )
        {
            if ( GameObject . Find ( "ElevatorTop" ) . gameObject . transform . localPosition . y < 62.55f )
            {
                GameObject . Find ( "ElevatorTop" ) . gameObject . transform . Translate ( new Vector3 ( 0 , 3 , 0 ) * Time . deltaTime ) ;
            }
        }
        // On reaching the cap, this block stops both ride sounds, plays the arrival sound and
        // clears ableRise. It therefore runs on one frame only, and the rise stops with it.
        if ( ableRise == true )
        {
            if ( GameObject . Find ( "ElevatorTop" ) . gameObject . transform . localPosition . y >= 62.55f )
            {
                GameObject . Find ( "MusicElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
                GameObject . Find ( "SoundElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
                GameObject . Find ( "ElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
                ableRise = false ;
            }
        }
    }

    public virtual IEnumerator  teleport ( float time  )
    {
        float  pause = 0f ;
        // The pause makes at least 10 seconds pass from the start of loading: a 3-second load
        // leaves a 7-second pause, and a load of 10 seconds or more leaves none.
        if ( time < 10 )
        {
            pause = 10 - time ;
        }
        yield return new WaitForSeconds ( pause ) ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . stopShake (  ) ;
        GameObject . Find ( "SoundElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
        GameObject . Find ( "MusicElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
        // Only y is reset, to the cap Update stops at, which removes any overshoot from the last
        // Translate step; x and z keep their values.
        float  targetY = 62.55f ;
        Vector3  position = GameObject . Find ( "ElevatorTop" ) . gameObject . transform . localPosition ;
        position . y = targetY ;
        GameObject . Find ( "ElevatorTop" ) . gameObject . transform . localPosition = position ;
        GameObject . Find ( "ElevatorTop" ) . gameObject . GetComponent < Animation > (  ) . Play ( "OpenDoors" ) ;
        GameObject . Find ( "elevHallFrameTop" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        blocker . active = false ;
        // Parenting to filmRoom and then to null detaches the player, so it stops moving with
        // ElevatorTop.
        GameObject . Find ( "Player" ) . gameObject . transform . parent = GameObject . Find ( "filmRoom" ) . gameObject . transform ;
        GameObject . Find ( "Player" ) . gameObject . transform . parent = null ;
        // The objects found in Start are destroyed only after the player has been released from
        // the elevator.
        Destroy ( deletedObject2 ) ;
        Destroy ( deletedObject3 ) ;
        Destroy ( deletedObject5 ) ;
    }

    public virtual void  closeDoors ( )
    {
        blocker . active = true ;
        GameObject . Find ( "ElevatorTop" ) . gameObject . GetComponent < Animation > (  ) . Play ( "CloseDoors" ) ;
        GameObject . Find ( "elevHallFrameTop" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        StartCoroutine ( GameObject . Find ( "Player" ) . gameObject . GetComponent < mainScript > (  ) . muteMusic (  ) ) ;
        // moving is called by its name string four seconds after the doors start closing.
        Invoke ( "moving" , 4 ) ;
    }

    public virtual void  moving ( )
    {
        GameObject . Find ( "Player" ) . gameObject . transform . parent = GameObject . Find ( "ElevatorTop" ) . gameObject . transform ;
        ableRise = true ;
        GameObject . Find ( "SoundElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        GameObject . Find ( "MusicElevatorTop" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . min = -0.002f ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . max = 0.002f ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . Shake (  ) ;
        
        // Loading starts in the same frame as the rise, so the two overlap, and the load time
        // decides how long teleport waits.
        StartCoroutine ( LoadNewScene (  ) ) ;
    }

    public virtual IEnumerator  LoadNewScene ( )
    {
        float  startTime = Time . time ;
        // Adds scene build index 4 to the open scenes and measures how long loading takes.
        AsyncOperation  async = UnityEngine . SceneManagement . SceneManager . LoadSceneAsync ( 4 , UnityEngine . SceneManagement . LoadSceneMode . Additive ) ;
        yield return async;
        float  stopTime = Time . time ;
        float  duration = stopTime - startTime ;
        StartCoroutine ( teleport ( duration ) ) ;
    }

    public virtual void  Main ( )
    {
    }
}
