/*
 * Starting sets the changing, progress-bar and flag-camera flags, then either allows the flag to
 * go down or, once textureChanged is set, calls flagUp. Stopping clears all six flags.
 */
using UnityEngine;

public partial class flagConquer
{
	public void startChanging(){
		isChanging = true;
		ableProgressBar = true;
		ableFlagCamEnter = true;
		if (!textureChanged) {
			ableFlagDown = true;
		} else {
			flagUp ();
		}
	}

	public void stopChanging(){
		isChanging = false;
		ableProgressBar = false;
		ableFlagCamEnter = false;
		ableFlagDown = false;
		ableFlagUp = false;
		ableTankCamEnter = false;
	}
}
