// Stand-in for Unity's Input, Cursor, Screen, QualitySettings, Application and PlayerPrefs.
// The host holds and releases buttons and keys (Input.Press/Release), sets axes and the mouse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Escape }

	public static class Input {
		static Dictionary<string, int> pressedAt = new Dictionary<string, int>();
		static Dictionary<string, int> releasedAt = new Dictionary<string, int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		// The host's part: a button (or key, or "mouse 0") held from the next frame on, then released.
		public static void Press(string name) { if (!pressedAt.ContainsKey(name)) pressedAt[name] = Time.frameCount + 1; }
		public static void Release(string name) { if (pressedAt.Remove(name)) releasedAt[name] = Time.frameCount + 1; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void Reset() { pressedAt.Clear(); releasedAt.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

		/// <summary>
		/// A name that no button or axis is set up for gives false here; Unity throws an
		/// ArgumentException for a name missing from its input settings.
		/// </summary>
		public static bool GetButton(string name) { return pressedAt.TryGetValue(name, out int f) && f <= Time.frameCount; }
		public static bool GetButtonDown(string name) { return pressedAt.TryGetValue(name, out int f) && f == Time.frameCount; }
		public static bool GetButtonUp(string name) { return releasedAt.TryGetValue(name, out int f) && f == Time.frameCount; }
		/// <summary>
		/// A set axis is returned as given, and a held button reads 1 at once; Unity's GetAxis
		/// eases keyboard axes toward their target over several frames, by their sensitivity and
		/// gravity settings.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : GetButton(name) ? 1 : 0; }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse " + button); }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static Resolution[] resolutions = {
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1600, height = 900 },
			new Resolution { width = 1920, height = 1080 }
		};
		public static int width = 1920, height = 1080;
		public static bool fullScreen = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() { SetResolution(1920, 1080, true); }
	}

	public static class QualitySettings {
		public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int level = 5;
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// applyExpensiveChanges is ignored here; in Unity it decides whether costly changes such
		/// as anti-aliasing are applied.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Math.Max(0, Math.Min(names.Length - 1, index)); }
		public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level - 1, true); }
	}

	public static class Application {
		public static int loadedLevel;
		public static bool quitCalled;
		/// <summary>
		/// This only sets quitCalled and saves the prefs, so the program keeps running; Unity's
		/// Quit ends a built player.
		/// </summary>
		public static void Quit() { quitCalled = true; PlayerPrefs.Save(); }
		public static void LoadLevel(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { UnityEngine.SceneManagement.SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(index, UnityEngine.SceneManagement.LoadSceneMode.Additive); }
	}

	// Kept in memory; Save() writes them to the file at path, read back when the program starts.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static PlayerPrefs() { Load(); }

		public static string path { get { return file; } set { file = value; Load(); } }

		static void Load() {
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file)) {
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		public static void Save() {
			File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
	}
}
