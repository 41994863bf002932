/*
 * Start saves the critical text's first wording. Update blinks the text while ableCriticalBlink is
 * set. defaultCriticalText hides the text, restores that wording and sets one of five named
 * colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainCamera : MonoBehaviour {
	public UnityEngine.UI.Text criticalText;
	public bool ableCriticalBlink;
	private string defaultText;

	public void Start() {
		defaultText = criticalText.text;
	}

	public void Update() {
		// The text shows when the count of whole half-seconds is even: at 1.3 s, (int)2.6 = 2, so
		// it is shown; at 1.6 s, (int)3.2 = 3, so it is hidden.
		if(ableCriticalBlink == true)
			criticalText.enabled = (int)(Time.time * 2) % 2 == 0;
	}

	public void defaultCriticalText(string colour) {
		criticalText.enabled = false;
		criticalText.text = defaultText;
		// Any other colour name leaves the colour as it was.
		switch(colour) {
			case "red": criticalText.color = Color.red; break;
			case "white": criticalText.color = Color.white; break;
			case "black": criticalText.color = Color.black; break;
			case "grey": criticalText.color = Color.grey; break;
			case "blue": criticalText.color = Color.blue; break;
		}
	}

	public bool checkMonsterHealth(GameObject monster) {
		return monster != null && monster.active;
	}
}
