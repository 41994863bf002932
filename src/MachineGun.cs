/*
 * Drives a first-person machine gun each frame from mouse input and from aim data that mainScript
 * holds in static fields. Holding the left button plays the Shoot animation, the muzzle particles
 * and the camera shake. While shooting, affectBullet places an impact effect and sound at the aim
 * point, chosen by the target's tag. affectAnimationIsPlaying works as a lock between affectBullet
 * and stopAnim, which spaces impacts about 0.1 seconds apart. When the aim point comes within 1.7
 * units of the player, shooting stops and the MachineGunPivot animator lowers the gun, then raises
 * it again once the distance is 1.7 or more.
 */
using UnityEngine;

[System.Serializable]
public class MachineGun : MonoBehaviour
{
    #pragma warning disable 169 // private backing field is never used warning
    #pragma warning disable 414 // private field assigned but not used warning

    public Animator  anim ;
    public bool  isShoot ;
    public GameObject  fireAndBullets ;
    public object  target ;
    public Vector3  targetHit ;
    public GameObject  affectTerrain ;
    public GameObject  affectMetal ;
    public GameObject  affectStone ;
    public GameObject  affectWood ;
    /// <summary>
    /// Identity rotation set in the constructor and used only for terrain impacts.
    /// </summary>
    public Quaternion  rotation ;
    public bool  affectAnimationIsPlaying ;
    public float  distanceToTarget ;
    public bool  isHide ;
    public object [ ]  impactSoundsWalls ;
    public object [ ]  impactSoundsMetal ;

    public virtual void  Start ( )
    {
        anim = ( GetComponent ( "Animator" ) as Animator ) ;
        // Resources.LoadAll returns every asset under the WallHits and Metal resource folders.
        // affectBullet picks from these arrays at random, so each folder needs at least one clip.
        impactSoundsWalls = Resources . LoadAll ( "WallHits" ) ;
        impactSoundsMetal = Resources . LoadAll ( "Metal" ) ;
    }

    public virtual void  Update ( )
    {
        // target is a name that affectBullet passes to GameObject.Find, and targetHit is the world
        // point used both for the hide distance and for placing impacts.
        target = mainScript . target ;
        targetHit = ( Vector3 ) mainScript . targetHit ;
        distanceToTarget = Vector3 . Distance ( GameObject . Find ( "Player" ) . gameObject . transform . position , targetHit ) ;
        // Escape returns the gun to idle: stopAnim clears the impact lock, the particles and shake
        // stop, and the camera goes back to its rest local position of (0, 1.28, 0).
        if ( Input . GetKeyDown ( KeyCode . Escape ) )
        {
            stopAnim (  ) ;
            isShoot = false ;
            anim . SetBool ( "Shoot" , isShoot ) ;
            fireAndBullets . GetComponent < ParticleSystem > (  ) . Stop (  ) ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . allow = false ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . transform . localPosition = new Vector3 ( 0 , 1.28f , 0 ) ;
        }
        // The Walk bool follows whether the player's CharacterController is moving; any nonzero
        // velocity counts.
        if ( GameObject . Find ( "Player" ) . gameObject . GetComponent < CharacterController > (  ) . velocity != Vector3 . zero ) GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Walk" , true ) ;
        if ( GameObject . Find ( "Player" ) . gameObject . GetComponent < CharacterController > (  ) . velocity == Vector3 . zero ) GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Walk" , false ) ;
        // Firing starts on the press frame and stops on the release frame, and both are ignored
        // while the gun is lowered.
        if ( Input . GetMouseButtonDown ( 0 ) && isHide == false )
        {
            isShoot = true ;
            anim . SetBool ( "Shoot" , isShoot ) ;
            fireAndBullets . GetComponent < ParticleSystem > (  ) . Play (  ) ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . min = -0.02f ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . max = 0.02f ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . allow = true ;
        }
        if ( Input . GetMouseButtonUp ( 0 ) && isHide == false )
        {
            isShoot = false ;
            anim . SetBool ( "Shoot" , isShoot ) ;
            fireAndBullets . GetComponent < ParticleSystem > (  ) . Stop (  ) ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . allow = false ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . transform . localPosition = new Vector3 ( 0 , 1.28f , 0 ) ;
        }
        // Runs at most once per frame, because affectBullet sets affectAnimationIsPlaying and ends
        // the loop. stopAnim clears it 0.1 seconds later, so at 60 fps an impact spawns about
        // every six or seven frames while the button is held.
        while ( isShoot == true && affectAnimationIsPlaying == false )
        {
            affectBullet ( target , targetHit ) ;
            GetComponent < AudioSource > (  ) . Play (  ) ;
        }
        // Both hide checks use the same 1.7 threshold: at 1.2 units the gun stops firing and plays
        // Hide, and at 2.0 units it plays Take again. isHide keeps each block from repeating on
        // later frames.
        if ( distanceToTarget < 1.7f && isHide == false )
        {
            isShoot = false ;
            anim . SetBool ( "Shoot" , isShoot ) ;
            fireAndBullets . GetComponent < ParticleSystem > (  ) . Stop (  ) ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . GetComponent < camShake > (  ) . allow = false ;
            GameObject . Find ( "FirstPersonCharacter" ) . gameObject . transform . localPosition = new Vector3 ( 0 , 1.28f , 0 ) ;
            isHide = true ;
            GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Hide" , isHide ) ;
            GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Take" , ! isHide ) ;
        }
        if ( distanceToTarget >= 1.7f && isHide == true )
        {
            isHide = false ;
            GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Hide" , isHide ) ;
            GameObject . Find ( "MachineGunPivot" ) . gameObject . GetComponent < Animator > (  ) . SetBool ( "Take" , ! isHide ) ;
        }
    }

    /// <summary>
    /// Picks the effect by the tag of the object named by target. Terrain, metal, stone and wood
    /// each spawn their own prefab at targetHit with a random clip, while any other tag spawns
    /// nothing but still holds the 0.1-second lock.
    /// </summary>
    public virtual void  affectBullet ( object target , Vector3 targetHit )
    {
        affectAnimationIsPlaying = true ;
        // target must be a string naming an active scene object, since both the cast and Find
        // depend on it.
        string  targetTag = GameObject . Find ( (string) target ) . gameObject . tag ;
        if ( targetTag == "Terrain" )
        {
            GameObject  affectTerrainClone = GameObject . Instantiate ( affectTerrain , targetHit , rotation ) ;
            object  impactSound = impactSoundsWalls [ UnityEngine.Random.Range ( 0 , impactSoundsWalls . Length ) ] ;
            // A loaded asset that is already an AudioClip is used directly; otherwise Boo's
            // runtime coercion is asked to convert it.
            affectTerrainClone . gameObject . GetComponent < AudioSource > (  ) . clip = ( ( impactSound is AudioClip ) ? ( AudioClip ) impactSound : ( (AudioClip) Boo . Lang . Runtime . RuntimeServices . Coerce ( impactSound , typeof ( AudioClip ) ) ) ) ;
            affectTerrainClone . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
        }
        else
        {
            if ( targetTag == "metal" )
            {
                Quaternion  playerRotation = GameObject . Find ( "Player" ) . gameObject . transform . rotation ;
                // Metal impacts take the player's current rotation.
                GameObject  affectMetalClone = GameObject . Instantiate ( affectMetal , targetHit , playerRotation ) ;
                object  impactSound = impactSoundsMetal [ UnityEngine.Random.Range ( 0 , impactSoundsMetal . Length ) ] ;
                affectMetalClone . gameObject . GetComponent < AudioSource > (  ) . clip = ( ( impactSound is AudioClip ) ? ( AudioClip ) impactSound : ( (AudioClip) Boo . Lang . Runtime . RuntimeServices . Coerce ( impactSound , typeof ( AudioClip ) ) ) ) ;
                affectMetalClone . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
            }
            else
            {
                if ( targetTag == "stone" )
                {
                    Quaternion  inverseRotation = GameObject . Find ( "Player" ) . gameObject . transform . rotation ;
                    // Negating w of a unit quaternion gives the negated conjugate, which is the
                    // same rotation as the inverse. For example, a player yaw of 90 degrees, (0,
                    // 0.707, 0, 0.707), becomes (0, 0.707, 0, -0.707), a yaw of -90 degrees.
                    inverseRotation = new Quaternion ( inverseRotation . x , inverseRotation . y , inverseRotation . z , inverseRotation . w * -1 ) ;
                    GameObject  affectStoneClone = GameObject . Instantiate ( affectStone , targetHit , inverseRotation ) ;
                    // Stone and wood reuse the wall clips; only metal impacts draw from the Metal
                    // folder.
                    object  impactSound = impactSoundsWalls [ UnityEngine.Random.Range ( 0 , impactSoundsWalls . Length ) ] ;
                    affectStoneClone . gameObject . GetComponent < AudioSource > (  ) . clip = ( ( impactSound is AudioClip ) ? ( AudioClip ) impactSound : ( (AudioClip) Boo . Lang . Runtime . RuntimeServices . Coerce ( impactSound , typeof ( AudioClip ) ) ) ) ;
                    affectStoneClone . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
                }
                else
                {
                    if ( targetTag == "wood" )
                    {
                        Quaternion  playerRotation = GameObject . Find ( "Player" ) . gameObject . transform . rotation ;
                        GameObject  affectWoodClone = GameObject . Instantiate ( affectWood , targetHit , playerRotation ) ;
                        object  impactSound = impactSoundsWalls [ UnityEngine.Random.Range ( 0 , impactSoundsWalls . Length ) ] ;
                        affectWoodClone . gameObject . GetComponent < AudioSource > (  ) . clip = ( ( impactSound is AudioClip ) ? ( AudioClip ) impactSound : ( (AudioClip) Boo . Lang . Runtime . RuntimeServices . Coerce ( impactSound , typeof ( AudioClip ) ) ) ) ;
                        affectWoodClone . gameObject . GetComponent < AudioSource > (  ) . Play (  ) ;
                    }
                }
            }
        }
        // stopAnim is called by name after 0.1 seconds and reopens the lock for the next impact.
        Invoke ( "stopAnim" , 0.1f ) ;
    }

    public virtual void  stopAnim ( )
    {
        affectAnimationIsPlaying = false ;
    }

    public virtual void  Main ( )
    {
    }

    public MachineGun ( )
    {
        rotation = Quaternion . Euler ( 0 , 0 , 0 ) ;
    }
}
