/*
 * Runs a one-time elevator ride when the player walks into this trigger. closeDoors blocks the
 * exit and shuts the doors, and four seconds later moving attaches the player to the elevator and
 * starts the rise. LoadNewScene then loads scene 4 additively and passes its load time to
 * teleport. Update raises the elevator while ableRise is set, and teleport snaps it to its end
 * point, opens the doors and frees the player. Most scene objects are reached through
 * GameObject.Find by name, so each one must exist and be active when its step runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElevatorBunkerTeleport : MonoBehaviour
{
    #pragma warning disable 169 // private backing field is never used warning
    #pragma warning disable 414 // private field assigned but not used warning

    public GameObject  blocker ;
    public GameObject  deletedObject1 ;
    public GameObject  bridges ;
    public bool  doorClosed ;
    public bool  ableRise ;

    public virtual void  OnTriggerEnter ( Collider other  )
    {
        // doorClosed limits the ride to one run; later entries by the player, and entries by any
        // other object, are ignored.
        if ( other . gameObject . name == "Player" && doorClosed == false )
        {
            closeDoors (  ) ;
            doorClosed = true ;
        }
    }

    public virtual void  Start ( )
    {
    }

    public virtual void  Update ( )
    {
        // Moves up 3 units per second along the elevator's own up axis while its local y is below
        // 47.065, which is about 0.05 units per frame at 60 fps. The last step can pass the cap
        // slightly before teleport sets y exactly.
        if ( ableRise == true )
        {
            if ( GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition . y < 47.065f )
            {
                GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . Translate ( new Vector3 ( 0 , 3 , 0 ) * Time . deltaTime ) ;
            }
        }
    }

    public virtual IEnumerator  teleport ( float time  )
    {
        float  pause = 0f ;
        // The pause makes at least 15 seconds pass from the start of loading: a 4-second load
        // gives an 11-second pause, and a load of 15 seconds or more gives none.
        if ( time < 15 )
        {
            pause = 15 - time ;
        }
        yield return new WaitForSeconds ( pause ) ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . stopShake (  ) ;
        GameObject . Find ( "MusicElevatorBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
        GameObject . Find ( "SoundElevatorBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Stop (  ) ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        // X, y and z are written back in turn, so the elevator ends at fixed local coordinates
        // whatever height the rise reached; the y value equals the cap used in Update.
        float  targetX = 1.372f ;
        Vector3  positionX = GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition ;
        positionX . x = targetX ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition = positionX ;
        float  targetY = 47.065f ;
        Vector3  positionY = GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition ;
        positionY . y = targetY ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition = positionY ;
        float  targetZ = -9.094f ;
        Vector3  positionZ = GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition ;
        positionZ . z = targetZ ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . transform . localPosition = positionZ ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . GetComponent < Animation > (  ) . Play ( "OpenDoors" ) ;
        GameObject . Find ( "elevHallFrameBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        blocker . active = false ;
        // Parenting to filmRoom and then to null leaves the player with no parent, so it no longer
        // moves with the elevator that moving attached it to.
        GameObject . Find ( "Player" ) . gameObject . transform . parent = GameObject . Find ( "filmRoom" ) . gameObject . transform ;
        GameObject . Find ( "Player" ) . gameObject . transform . parent = null ;
    }

    public virtual void  closeDoors ( )
    {
        blocker . active = true ;
        GameObject . Find ( "ElevatorBunker" ) . gameObject . GetComponent < Animation > (  ) . Play ( "CloseDoors" ) ;
        GameObject . Find ( "elevHallFrameBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        // muteMusic runs as a coroutine owned by this component, so it stops if this object is
        // deactivated or destroyed.
        StartCoroutine ( GameObject . Find ( "Player" ) . gameObject . GetComponent < mainScript > (  ) . muteMusic (  ) ) ;
        // Invoke finds moving by its name string, so renaming that method means the ride never
        // starts after the doors close.
        Invoke ( "moving" , 4 ) ;
    }

    public virtual void  moving ( )
    {
        // With the elevator as its parent, the player rides along with each Translate in Update.
        GameObject . Find ( "Player" ) . gameObject . transform . parent = GameObject . Find ( "ElevatorBunker" ) . gameObject . transform ;
        ableRise = true ;
        GameObject . Find ( "SoundElevatorBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        GameObject . Find ( "MusicElevatorBunker" ) . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . min = -0.002f ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . max = 0.002f ;
        GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . Shake (  ) ;
        Destroy ( GameObject . Find ( "caveBunker" ) . gameObject ) ;
        StartCoroutine ( LoadNewScene (  ) ) ;
    }

    public virtual IEnumerator  LoadNewScene ( )
    {
        float  startTime = Time . time ;
        // Adds scene build index 4 without unloading the current scene. The coroutine resumes when
        // loading ends, and the Time.time difference sets teleport's pause.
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
