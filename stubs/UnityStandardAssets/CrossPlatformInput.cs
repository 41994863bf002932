// Stand-in for Unity Standard Assets' CrossPlatformInput: on this platform its manager is Input itself.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		public static float GetAxis(string name) { return Input.GetAxis(name); }
		public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
	}
}
