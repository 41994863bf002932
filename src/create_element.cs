/*
 * Grows a path of pieces. When a piece's entry trigger fires, createPiece spawns one or two
 * follow-on pieces beside it, each turned a quarter turn, and hands each a plannedOne/plannedTwo
 * pair so the chain can go on. A planned value picks the prefab and its prop list, and -1 means
 * pick at random. A scripted value also pulls the next pair from pieces_count and advances its
 * root counter.
 */
using UnityEngine;
[System.Serializable]
public class create_element : MonoBehaviour
{
    public string type;
    public      GameObject[]    piece;
    public      Vector3         pos;
    public      int             angle;

    public      int     plannedOne = -1;
    public      int     plannedTwo = -1;

    public      GameObject[]     l_props;
    public      GameObject[]     r_props;
    public      GameObject[]     t_props;
    public      GameObject      startCorrdisor;
    public      int             startPropsType;

    public virtual void Start ()
    {
        piece = (((spawn_element_list)GameObject.Find("note2ch").gameObject.GetComponent(typeof(spawn_element_list))).piece);
        l_props = (((spawn_element_list)GameObject.Find("note2ch").gameObject.GetComponent(typeof(spawn_element_list))).l_props);
        r_props = (((spawn_element_list)GameObject.Find("note2ch").gameObject.GetComponent(typeof(spawn_element_list))).r_props);
        t_props = (((spawn_element_list)GameObject.Find("note2ch").gameObject.GetComponent(typeof(spawn_element_list))).t_props);
        // Only the random start piece gets props here, from the prefab index pieces_count stored
        // in startPropsType; later pieces get theirs in spawnPiece.
        if(gameObject.name == "element_start")
            addProps(gameObject, startPropsType);
    }

    public virtual void Update ()
    {
    }

    public virtual void createPiece ()
    {
        // Advances the scripted step once for each piece with any planned value, before spawnPiece
        // reads the next pair through getScript.
        if(plannedOne != -1 || plannedTwo != -1) ((pieces_count)GameObject.Find("note2ch").gameObject.GetComponent(typeof(pieces_count))).root = (((pieces_count)GameObject.Find("note2ch").gameObject.GetComponent(typeof(pieces_count))).root) + 1;
        switch(type)
        {
            case "r":
            pos = new Vector3(-7.865f,0,12.675f);
            angle = 1;
            spawnPiece(pos, angle, plannedOne);
            break;

            case "l":
            pos = new Vector3(-7.09f,0,-11.875f);
            angle = -1;
            spawnPiece(pos, angle, plannedOne);
            break;
            
            case "t":
            pos = new Vector3(-7.09f,0,-11.875f);
            angle = -1;
            spawnPiece(pos, angle, plannedOne);
            pos = new Vector3(-7.865f,0,12.675f);
            angle = 1;
            // For a t piece both branches read getScript at the same root, and a branch whose
            // planned value is -1 is built at random with pair -1,-1, so only planned branches
            // carry the script on.
            spawnPiece(pos, angle, plannedTwo);
            break;
        }
    }

    public virtual void spawnPiece ( Vector3 pos, int angle, int planned )
    {
        var script = new[] {
-1,-1
};
        if(planned == -1) planned = Random.Range(0,3);
        else script = (((pieces_count)GameObject.Find("note2ch").gameObject.GetComponent(typeof(pieces_count))).getScript());
        GameObject newObj = Object.Instantiate(piece[planned], new Vector3(0,0,0), new Quaternion(0,0,0,0));
        newObj.transform.parent = transform;
        newObj.transform.localPosition = pos;
        // With this piece at heading 0, r gives the child 90 degrees and l gives it -90.
        float yAngle = (gameObject.transform.eulerAngles.y + 90*angle);
        var angles = newObj.transform.eulerAngles;
        angles.y = yAngle;
        newObj.transform.eulerAngles = angles;
        (newObj.name) = ((gameObject.name) + "Child");
        // The child's name is this name plus Child, which exitCollider uses to keep a piece and
        // the pieces it spawned.
        newObj.transform.parent = (GameObject.Find("allPieces").gameObject.transform);
        ((create_element)newObj.GetComponent(typeof(create_element))).plannedOne = script[0];
        ((create_element)newObj.GetComponent(typeof(create_element))).plannedTwo = script[1];
        addProps(newObj, planned);
    }

    public virtual void addProps ( GameObject path_one, int planned )
    {
        GameObject local = null;
        switch(planned)
        {
            case 0:
                local = l_props[Random.Range(0,l_props.Length)];
                break;

            case 1:
                local = r_props[Random.Range(0,r_props.Length)];
                break;

            case 2:
                local = t_props[Random.Range(0,t_props.Length)];
                break;
            case 3:
            case 4:
                return; 
        }
        GameObject newObj = Object.Instantiate(local, new Vector3(0,0,0), new Quaternion(0,0,0,0));
        newObj.transform.parent = path_one.transform;
        newObj.transform.localPosition = new Vector3(0,0,0);
        var rotation = newObj.transform.localRotation;
        rotation.y = 0;
        newObj.transform.localRotation = rotation;
    }

}
