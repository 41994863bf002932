// Stand-in for Steamworks.NET (a platform service): SteamUserStats keeps achievements in memory for the
// run; SteamManager says the client is up.
using System.Collections.Generic;

namespace Steamworks {
	public static class SteamUserStats {
		static HashSet<string> achieved = new HashSet<string>();
		public static int stored;

		public static bool GetAchievement(string name, out bool achievedFlag) { achievedFlag = achieved.Contains(name); return true; }
		public static bool SetAchievement(string name) { achieved.Add(name); return true; }
		public static bool StoreStats() { stored++; return true; }
		public static void Reset() { achieved.Clear(); stored = 0; }
	}
}

public class SteamManager : UnityEngine.MonoBehaviour {
	public static bool Initialized = true;
}
