/*
 * Decides where a path starts and which prefabs follow it. root counts scripted steps, and
 * getScript turns it into the planned pair that create_element gives a new piece. restart builds
 * the fixed scripted start, randomStart builds a random one, and getNewStart picks between them.
 * Each builder first clears allPieces and places the piece through teleport_medRoom before moving
 * it under allPieces.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class pieces_count : MonoBehaviour
{
    /// <summary>
    /// Starts at -1; only restart sets it to 0, so until then getScript returns null.
    /// </summary>
    public      int             root = -1;
    public      GameObject      startElement;
    public      int             tries = 0;
    public      UnityStandardAssets.Characters.FirstPerson.FirstPersonController controller;

    public virtual void Start ()
    {
        randomStart();
        controller = GameObject.Find("Player").gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
    }

    public virtual void Update ()
    {
    }

    public virtual int[] getScript ()
    {
        // Example: after restart root is 0. Entering the start piece raises it to 1, so the new
        // piece is prefab 2 and gets pair 1,-1, and it will build prefab 1 next. Past 12 every
        // pair is -1,-1.
        switch(root)
        {
            case 0:
                return new int[] {
2,-1
};
            case 1:
                return new int[] {
1,-1
};

            case 2:
                return new int[] {
1,-1
};

            case 3:
                return new int[] {
0,-1
};

            case 4:
                return new int[] {
1,-1
};

            case 5:
                return new int[] {
2,-1
};

            case 6:
                // In a pair like -1,0 the first branch is random, and only the second continues
                // the script.
                return new int[] {
-1,0
};

            case 7:
                return new int[] {
2,-1
};

            case 8:
                return new int[] {
-1,2
};

            case 9:
                return new int[] {
-1,0
};

            case 10:
                return new int[] {
0,-1
};

            case 11:
                return new int[] {
2,-1
};

            case 12:
                return new int[] {
4,3
};

            default:
                if (root > 12) return new int[] {
-1,-1
};
                return null;
            
        }
    }

    public virtual void restart ()
    {
        System.Collections.IEnumerator tmp_iterator1 = UnityRuntimeServices.GetEnumerator(GameObject.Find("allPieces").gameObject.transform);
            while (tmp_iterator1.MoveNext())
            {
                UnityEngine.Transform a = (UnityEngine.Transform)tmp_iterator1.Current;
                Object.Destroy(a.gameObject);
            }

            // Destroy takes effect at frame end, and the new piece joins allPieces after the loop,
            // so it is not removed.
            GameObject newObj = Object.Instantiate(startElement, new Vector3(0,0,0), new Quaternion(0,0,0,0));
            newObj.transform.parent = (GameObject.Find("teleport_medRoom").gameObject.transform);
            newObj.transform.localPosition = new Vector3(-13.9f,0,-4.67f);
            print(newObj.transform.localRotation.y);
            var rotation = newObj.transform.localRotation;
            rotation.y = 0;
            newObj.transform.localRotation = rotation;
            ((create_element)newObj.GetComponent(typeof(create_element))).plannedOne = 2;
            ((create_element)newObj.GetComponent(typeof(create_element))).plannedTwo = -1;
            newObj.transform.parent = (GameObject.Find("allPieces").gameObject.transform);
            (newObj.name) = "t_element_l_start";
            root = 0;
            tries = 0;
    }

    public virtual void getNewStart ()
    {
        // Each call adds 2, and Random.Range(0,10) gives 0 to 9. On the first call a roll of 7 to
        // 9 restarts (3 in 10); by the fifth call tries is 10 and it always restarts. restart sets
        // tries back to 0.
        tries += 2;
        if ((Random.Range(0,10) + tries) > 8) restart();
        else randomStart();
    }

    public virtual void randomStart ()
    {
        System.Collections.IEnumerator tmp_iterator1 = UnityRuntimeServices.GetEnumerator(GameObject.Find("allPieces").gameObject.transform);
            while (tmp_iterator1.MoveNext())
            {
                UnityEngine.Transform a = (UnityEngine.Transform)tmp_iterator1.Current;
                Object.Destroy(a.gameObject);
            }

            var rand = Random.Range(0, 3);

            GameObject newObj = Object.Instantiate(((spawn_element_list)gameObject.GetComponent(typeof(spawn_element_list))).piece[rand], new Vector3(0,0,0), new Quaternion(0,0,0,0));
            newObj.transform.parent = (GameObject.Find("teleport_medRoom").gameObject.transform);
            newObj.transform.localPosition = new Vector3(-13.9f,0,-4.67f);
            var rotation = newObj.transform.localRotation;
            rotation.y = 0;
            newObj.transform.localRotation = rotation;
            newObj.transform.parent = (GameObject.Find("allPieces").gameObject.transform);
            (newObj.name) = "element_start";
            ((create_element)newObj.GetComponent(typeof(create_element))).startPropsType = rand;
            ((create_element)newObj.GetComponent(typeof(create_element))).plannedOne = -1;
            ((create_element)newObj.GetComponent(typeof(create_element))).plannedTwo = -1;
    }

}
