// Stand-in for Unity's UI (UnityEngine.UI), RectTransform, and the namespaces that the scripts name
// (SceneManagement, Video, EventSystems, Audio). Nothing is drawn; each keeps what the scripts set.
using System.Collections.Generic;

namespace UnityEngine {
	public class RectTransform : Component {
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public float fillAmount = 1;
	}

	public class Slider : Behaviour {
		public float value, minValue, maxValue = 1;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	// Scenes are not written: a load is recorded (name or build index) for the host to read; a single
	// load ends the current scene's objects.
	public static class SceneManager {
		public static List<object> loaded = new List<object>();
		public static List<int> unloaded = new List<int>();
		// Seconds an asynchronous single load takes before the new scene replaces this one (set by the host; 0: at once).
		public static float asyncLoadSeconds;

		public static void LoadScene(string name) { Load(name, LoadSceneMode.Single); }
		public static void LoadScene(int index) { Load(index, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string name) {
			if (asyncLoadSeconds <= 0) return Load(name, LoadSceneMode.Single);
			loaded.Add(name);
			var op = new AsyncOperation { isDone = false, progress = 0 };
			PlayerLoop.Later(asyncLoadSeconds, () => { op.isDone = true; op.progress = 1; foreach (var g in GameObject.all) Object.Destroy(g); });
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) { return Load(index, mode); }
		public static bool UnloadScene(int index) { unloaded.Add(index); return true; }

		static AsyncOperation Load(object scene, LoadSceneMode mode) {
			loaded.Add(scene);
			if (mode == LoadSceneMode.Single) foreach (var g in GameObject.all) Object.Destroy(g);
			return new AsyncOperation();
		}
	}
}

namespace UnityEngine.Video {
	public class VideoPlayer : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour {}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {}
}
