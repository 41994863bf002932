/*
 * Flies the plane once welcome is called: it plays its sound and moves along its local up axis at
 * speed units per second while its local z is above -200. On the first frame that z is -200 or
 * below, the plane destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class PlaneWW2 : MonoBehaviour
{
    #pragma warning disable 169 // private backing field is never used warning
    #pragma warning disable 414 // private field assigned but not used warning

    public bool  ableWelcome ;
    public int  speed ;

    public virtual void  Start ( )
    {
    }

    public virtual void  Update ( )
    {
        if ( ableWelcome == true )
        {
            if ( transform . localPosition . z > ( -200 ) )
            {
                transform . Translate ( new Vector3 ( 0 , speed , 0 ) * Time . deltaTime ) ;
            }
        }
        if ( ableWelcome == true )
        {
            if ( transform . localPosition . z <= ( -200 ) )
            {
                ableWelcome = false ;
                Destroy ( gameObject ) ;
            }
        }
    }

    public virtual void  welcome ( )
    {
        GetComponent < AudioSource > (  ) . Play (  ) ;
        ableWelcome = true ;
    }

    public virtual void  Main ( )
    {
    }

    public PlaneWW2 ( )
    {
        // Sets a default of 50 units per second; a value set in the Inspector replaces it.
        speed = 50 ;
    }
}
