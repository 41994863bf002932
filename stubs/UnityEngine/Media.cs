// Stand-in for Unity's sound, animation, rendering and asset types: no sound is played and nothing is
// drawn; each keeps the state the scripts set (playing, clip, colours, last animation state) for the
// host to read. Resources.Load and Shader.Find give a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public float spatialBlend;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		float startedAt;
		public void Play() { isPlaying = true; startedAt = Time.time; Check(); }
		/// <summary>
		/// The delay is ignored in this stub and the clip starts at once, whereas Unity waits that
		/// many samples first.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		/// <summary>
		/// This stub only records the clip, leaves isPlaying unchanged and ignores volumeScale;
		/// Unity plays the clip alongside whatever is playing.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
		public AudioClip lastOneShot;
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		// A clip that is not looped stops playing once its length has passed.
		void Check() {
			if (loop || clip == null) return;
			float length = clip.length / Math.Max(pitch, 0.01f);
			PlayerLoop.Later(length, () => { if (isPlaying && !loop && Time.time - startedAt >= length - 1e-4f) isPlaying = false; });
		}
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public struct AnimatorStateInfo {
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour {
		public float speed = 1;
		public string state;
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		float stateStart;
		// Clips are not written: every state lasts one second of scaled time.
		public void Play(string stateName) { Play(stateName, 0, 0); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// Here the trigger stays true until it is set again, whereas Unity resets a trigger once a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, normalizedTime = (Time.time - stateStart) * speed }; }
	}

	public class Animation : Behaviour {
		public string last;
		public bool isPlaying { get { return last != null; } }
		public bool Play() { last = "default"; return true; }
		public bool Play(string name) { last = name; return true; }
		public void Stop() { last = null; }
	}


	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class MovieTexture : Texture {
		public bool isPlaying { get; private set; }
		public bool loop;
		public AudioClip audioClip = new AudioClip();
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; properties = new Dictionary<string, object>(source.properties); }
		public Material() {}
		public void SetColor(string name, Color value) { properties[name] = value; if (name == "_Color") color = value; }
		public Color GetColor(string name) { return name == "_Color" ? color : properties.TryGetValue(name, out var v) ? (Color)v : Color.black; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return properties.TryGetValue(name, out var v) ? Convert.ToSingle(v) : 0; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = { new Material() };
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = value; } } // a copy of the array, as Unity
	}

	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;
		public static Camera main { get { return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		/// <summary>
		/// The screen point is ignored in this stub and the ray always runs along the camera's
		/// forward axis; Unity aims the ray through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.forward); }
	}

	public class Light : Behaviour {
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public struct MainModule {
			internal ParticleSystem system;
			public float simulationSpeed { get { return system.speed; } set { system.speed = value; } }
		}
		float speed = 1;
		public MainModule main { get { return new MainModule { system = this }; } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component {
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class Font : Object {}

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientLight;
	}

	public static class GUI {
		public static Texture lastDrawn;
		public static void DrawTexture(Rect position, Texture image) { lastDrawn = image; }
	}

	public static class Resources {
		/// <summary>
		/// This stub never gives null, unlike Unity, which returns null for a path with no asset.
		/// </summary>
		public static Object Load(string path, Type type) {
			var o = (Object)Activator.CreateInstance(type == typeof(Object) ? typeof(GameObject) : type);
			o.name = path;
			return o;
		}
		/// <summary>
		/// This stub gives one AudioClip named after the path, whatever is stored there; Unity
		/// returns every asset found at that path.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[] { new AudioClip { name = path } }; }
	}
}
