/*
 * Slides a menu button along its local x axis between 610 and 630 as the mouse enters or leaves
 * it. The movement only starts while the ableInterract flag, copied each frame from the
 * pushForgetMenuButton component on the object named "ButtonClear", is true. mouseIn starts a
 * slide left and plays the AudioSource on "Buttons"; mouseOut starts a slide right. Update moves
 * the button and snaps any overshoot back to the nearest bound.
 */
using UnityEngine;

[System.Serializable]
public class forgetMenuButton : MonoBehaviour
{
	public bool ableSlideRight;
	public bool ableSlideLeft;
	public bool ableInterract;
	
	void Start()
	{
		ableInterract = GameObject.Find("ButtonClear").gameObject.GetComponent<pushForgetMenuButton>().ableInterract;
	}

	// Update is called once per frame
	void Update()
	{
		// Re-read every frame, so hover behaviour follows ButtonClear's current state.
		ableInterract = GameObject.Find("ButtonClear").gameObject.GetComponent<pushForgetMenuButton>().ableInterract;
		if(ableSlideRight == true)
		{
			if(this.gameObject.transform.localPosition.x < 630)
			{
				// The speed is 2 × 150 = 300 units per second.
				this.gameObject.transform.Translate(new Vector3(2, 0, 0) * Time.deltaTime * 150);
			}
		}
		if(ableSlideLeft == true)
		{
			if(this.gameObject.transform.localPosition.x > 610)
			{
				this.gameObject.transform.Translate(new Vector3(-2, 0, 0) * Time.deltaTime * 150);
			}
		}
		// This clamps overshoot and ends the slide; for example, at x 629 a 0.02 s frame moves 6
		// units to 635, which snaps back to 630.
		if(this.gameObject.transform.localPosition.x > 630)
		{
			ableSlideRight = false;
			this.gameObject.transform.localPosition = new Vector3
			(
				630, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z
			);
		}
		if(this.gameObject.transform.localPosition.x < 610)
		{
			ableSlideLeft = false;
			this.gameObject.transform.localPosition = new Vector3
			(
				610, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z
			);
		}
	}

	// Функции мыши ---------------------------------------------------------------------

	public virtual void mouseIn()
	{
		// While the flag is false, hovering neither moves the button nor plays the sound.
		if(ableInterract == true)
		{
			ableSlideRight = false;
			ableSlideLeft = true;
			GameObject.Find("Buttons").gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public virtual void mouseOut()
	{
		if(ableInterract == true)
		{
			ableSlideLeft = false;
			ableSlideRight = true;
		}
	}
}
