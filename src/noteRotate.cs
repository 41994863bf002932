/*
 * Handles notes the player can search and turn. Update offers "E: SEARCH" when this object is
 * targeted within 1 unit, shows a name-specific text on the first Interact press through the
 * udateText coroutine, and watches the object's y rotation. With the rotation in range, wellNote
 * swaps its material once, and photoNote closes one door and marks another opened. When wellNote's
 * text ends in that state, the coroutine hides wellNote and closes the wellArea door.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class noteRotate : MonoBehaviour {
	public UnityEngine.UI.Text adviceText;
	public object target;
	public float distance;
	
	public bool ableSearch;
	
	public bool looks;
	
	public GameObject centerPhoto;
	
	public bool ableTurn;
	public bool rotate;
	public float startRotation;


	public void Start () {
	
	}
	
	public void Update() {
		distance = Vector3.Distance(GameObject.Find("Player").gameObject.transform.position, this.gameObject.transform.position);
		target = mainScript.target;
		if(object.Equals(target, this.gameObject.name) && !(distance > 1) && ableSearch == false) {
			adviceText.text = "E: SEARCH";
			adviceText.enabled = true;
			ableSearch = true;
		}
		
		// The range is exclusive at both ends and scales with startRotation: 0.5 gives y strictly
		// between 90 and 270 degrees, and 0 gives anything strictly between 0 and 360.
		if((this.gameObject.transform.eulerAngles.y < (360 - startRotation*180)) && (this.gameObject.transform.eulerAngles.y > (startRotation*180))  && (ableTurn == true)) {
			if(this.gameObject.name == "wellNote") {
				Debug.Log(1);
				ableTurn = false;
				
				// Loads a material and a same-named texture from Resources at
				// Materials/Wells/wellNoteWin; clearing ableTurn above makes this swap happen
				// once.
				this.gameObject.GetComponent<MeshRenderer>().material = null;
				Material newMaterial = (Material)Resources.Load("Materials/Wells/wellNoteWin", typeof(Material));
				newMaterial.mainTexture = (Texture2D)Resources.Load("Materials/Wells/wellNoteWin", typeof(Texture2D));
				this.gameObject.GetComponent<MeshRenderer>().material = newMaterial;
			}
			
			if(this.gameObject.name == "photoNote") {
				// photoNote never clears ableTurn, so these door calls repeat every frame while
				// the angle stays in range.
				this.rotate = true;
				GameObject.Find("doorArea").gameObject.GetComponent<door>().closeIt();
				GameObject.Find("doorArea 1").gameObject.GetComponent<door>().isOpened = true;
			}
		}
		 
		else if(target == null || !(GameObject.Find(System.Convert.ToString(target)).gameObject.GetComponent("attributes") == null) || distance > 1 && object.Equals(target, this.gameObject.name)) {
			// Reached only when the rotation test fails; clearing ableSearch here lets the prompt
			// be offered again.
			adviceText.enabled = false;
			ableSearch = false;
		}
		
		// looks makes the search happen once; an object with none of the listed names still sets
		// looks and shows no text.
		if(Input.GetButtonDown("Interact") && ableSearch == true && looks == false) {
			adviceText.enabled = false;
			looks = true;
			
			if(this.gameObject.name == "photoNote") {
				StartCoroutine(udateText("Hmmm, Who is this guy? Without doubt, a philosopher. <i>My last words will be stupid and I'll look like stupid. I like you, mom.</i> I'm scared to die... <i>I don't wanna die. No one want's to die.</i> I wanna go to the next life... <i>I know Jay Z</i> I'll become a dog to go to the New World... <i>#0010011100110000 I had the hardest life... #110000001000011 And may not be happy in this life</i>... But! We will be born again on the New World... <i>01100011011011110110111001110100011001010110000101101001011011100110011100100000011000110100000101001100</i> Ahh (It seems this word is half cut)" ,10));
			}
			
			if(this.gameObject.name == "terrainNote1")
				StartCoroutine(udateText("I'm Ogar! I write this note to say you the way to won this war.\n<b>M B</b> There is 3 generators <b>I I I</b> in this war base and if you will find them you could found an <b># P D T</b>. You should connect all generators to <b>G P</b> and enter there. There is <b>R2+R3F( H</b> bomb. WIN!!! SECRET!!! It can destroy... <b>F##k</b> (It seems this word is half cut)",10));
			else if(this.gameObject.name == "terrainNote2")
				StartCoroutine(udateText("I don't know who it was, but cut the <b>crossing cables</b> in such a way that the lower cable is above the upper, and red color more to the left. Then \"<b>R2-W+R2\"</b> and it will become clear!",10));
				
			else if(this.gameObject.name == "wellNote")
				StartCoroutine(udateText("Did you see how the prisoners <b>sharpen the trash</b> and that some <b>plane accelerates?</b> Hint: <b>The answer lies in the physical laws.</b>",10));
		}
	}
	
	/// <summary>
	/// Both arguments are converted at run time; callers pass 10 for ten seconds. The critical text
	/// stops blinking while the note shows, and afterwards blinks again only if checkMonsterHealth
	/// on the player is false and mainScript.ableCriticalText is set.
	/// </summary>
	public IEnumerator udateText(object text, object time) {
		GameObject.Find("Player").gameObject.GetComponent<mainCamera>().criticalText.enabled = true;
		GameObject.Find("Player").gameObject.GetComponent<mainCamera>().criticalText.text = System.Convert.ToString(text);
		GameObject.Find("Player").gameObject.GetComponent<mainCamera>().ableCriticalBlink = false;
		yield return new WaitForSeconds(System.Convert.ToSingle(time));
		GameObject.Find("Player").gameObject.GetComponent<mainCamera>().defaultCriticalText("red");
		if(GameObject.Find("Player").gameObject.GetComponent<mainCamera>().checkMonsterHealth(GameObject.Find("Player").gameObject) == false && GameObject.Find("Player").gameObject.GetComponent<mainScript>().ableCriticalText == true) 
			GameObject.Find("Player").gameObject.GetComponent<mainCamera>().ableCriticalBlink = true;
		
		// This branch runs only after the material swap has cleared ableTurn and wellNote is still
		// in range when its text ends.
		if((this.gameObject.transform.eulerAngles.y < (360 - startRotation*180)) && (this.gameObject.transform.eulerAngles.y > (startRotation*180))  && (ableTurn == false) && this.gameObject.name == "wellNote") {
			GameObject.Find("wellNote").gameObject.active = false;
			GameObject.Find("wellArea").gameObject.GetComponent<door>().closeIt();
		}
		
	}
}
