// Stand-in for Unity Standard Assets' image effects: camera filters that only keep their settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	/// <summary>
	/// Empty, unlike the Standard Assets effect, which filters the camera image.
	/// </summary>
	public class ColorCorrectionCurves : MonoBehaviour {}

	public class BlurOptimized : MonoBehaviour {
		public float blurSize = 1;
	}

	public class VignetteAndChromaticAberration : MonoBehaviour {
		public float intensity = 0.036f;
	}
}
