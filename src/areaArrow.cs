/*
 * Scatters copies of an arrow prefab and randomly picked ruin prefabs under this object when it
 * starts. Each copy gets a random tilt, a random heading and a random spot within ±0.5 local units
 * on x and z. Arrows sit just above the local plane and ruins just below it. Their fixed names let
 * deleteOnPath remove them on contact.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class areaArrow : MonoBehaviour
{
    public      GameObject      arrow;
    /// <summary>
    /// Number for the next arrow's label, raised after each spawn: with arrowsNum 3 and the default
    /// 1, the labels read WISH 1, WISH 2 and WISH 3.
    /// </summary>
    public      int             arrowNum = 1;

    public      GameObject[]     ruins;

    public      int        arrowsNum;
    public      int        ruinsNum;

    public virtual void Start ()
    {
        multySpawn(arrowsNum);
        multySpawnRuins(ruinsNum);
    }

    public virtual void Update ()
    {
    }

    public virtual void spawn ()
    {
        GameObject newObj = Object.Instantiate(arrow, new Vector3(0,0,0), new Quaternion(0,0,0,0));
        newObj.gameObject.transform.localRotation = Quaternion.Euler(((float)(Random.Range(-10,10))),((float)(Random.Range(0,360))),((float)(Random.Range(-10,10))));
        // The object is parented before localPosition is set, so the random offset is taken
        // relative to this object.
        newObj.gameObject.transform.parent = gameObject.transform;
        newObj.gameObject.transform.localPosition = new Vector3((Random.Range(-0.5f,0.5f)),0.001f,(Random.Range(-0.5f,0.5f)));
        (newObj.gameObject.name) = "arrow";
        ((TextMesh)newObj.gameObject.transform.GetChild(0).gameObject.GetComponent(typeof(TextMesh))).text = ("WISH " + arrowNum);
arrowNum++;
    }

    public virtual void multySpawn ( int value )
    {
        for (int i =0; i < value; i++)
        {
            spawn();
        }
    }

    public virtual void spawnRuin ()
    {
        GameObject newObj = Object.Instantiate(ruins[Random.Range(0,ruins.Length)], new Vector3(0,0,0), new Quaternion(0,0,0,0));
        newObj.gameObject.transform.localRotation = Quaternion.Euler(((float)(Random.Range(-75,-105))),((float)(Random.Range(-10,10))),((float)(Random.Range(0,360))));
        newObj.gameObject.transform.parent = gameObject.transform;
        newObj.gameObject.transform.localPosition = new Vector3((Random.Range(-0.5f,0.5f)),-0.002f,(Random.Range(-0.5f,0.5f)));
        (newObj.gameObject.name) = "ruin";
    }

    public virtual void multySpawnRuins ( int value )
    {
        for (int i =0; i < value; i++)
        {
            spawnRuin();
        }
    }

}
