// Stand-in for Unity's player loop: the host's part (the only addition to Unity's API).
// Frame(dt) runs one frame: Awake/OnEnable on new components, Start, FixedUpdate, trigger and
// collision messages, Update, due Invoke calls and coroutines, OnGUI, then destroys. Also Time, coroutines
// and the yield instructions, as Unity has them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Physics steps once by the whole scaled deltaTime and FixedUpdate runs once per frame here,
	/// unlike Unity, which steps both in fixedDeltaTime intervals, zero or more times a frame; this
	/// loop never reads fixedDeltaTime. As in Unity, a timeScale of 0 stops both.
	/// </summary>
	public static class PlayerLoop {
		internal static bool inFrame;
		internal static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static List<string> errors = new List<string>();

		public static void Run(float seconds, float step = 1 / 60f) {
			for (float t = 0; t < seconds - step / 2; t += step) Frame(step);
		}

		public static void Frame(float dt = 1 / 60f) {
			inFrame = true;
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakeNew();
			foreach (var mb in Behaviours().Where(b => b.awoken && b.isActiveAndEnabled && !b.started).ToList()) {
				if (!mb.isActiveAndEnabled || mb.started) continue;
				mb.started = true;
				Send(mb, "Start");
			}
			if (Time.deltaTime > 0) {
				Physics.Step(Time.deltaTime);
				Each("FixedUpdate");
			}
			Physics.Messages();
			Each("Update");
			foreach (var due in later.Where(p => p.Key <= Time.time).ToList()) {
				later.Remove(due);
				Guard("Invoke", due.Value);
			}
			foreach (var c in coroutines.ToList()) {
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); }
				else if (c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Each("OnGUI");
			DestroyPending();
			inFrame = false;
		}

		public static void Reset() {
			toDestroy.AddRange(GameObject.all);
			DestroyPending();
			coroutines.Clear();
			later.Clear();
			errors.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Input.Reset();
			Physics.Reset();
			UnityEngine.SceneManagement.SceneManager.loaded.Clear();
			UnityEngine.SceneManagement.SceneManager.unloaded.Clear();
			UnityEngine.SceneManagement.SceneManager.asyncLoadSeconds = 0;
			Application.quitCalled = false;
			Application.loadedLevel = 0;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			Screen.Reset();
			QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1, true);
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			return GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		static void Each(string message) {
			foreach (var mb in Behaviours().ToList())
				if (mb.started && mb.isActiveAndEnabled) Send(mb, message);
		}

		internal static void AwakeNew() {
			foreach (var c in GameObject.all.ToList().SelectMany(g => g.components.ToList()).Where(c => !c.awoken && !c.destroyed && c.gameObject.activeInHierarchy).ToList()) {
				if (c.awoken) continue;
				c.awoken = true;
				Send(c, "Awake");
				if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
			}
		}

		static void DestroyPending() {
			while (toDestroy.Count > 0) {
				var batch = toDestroy.ToList();
				toDestroy.Clear();
				foreach (var o in batch) if (!o.destroyed) o.DestroyNow();
			}
		}

		internal static void Later(float seconds, Action action) { later.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

		internal static void Guard(string what, Action action) {
			try { action(); }
			catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				string line = what + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
				errors.Add(line);
				Console.Error.WriteLine(line);
			}
		}

		// Calls a message method by name (public or not); one that returns IEnumerator runs as a coroutine.
		internal static object Send(Component target, string name, params object[] args) {
			string key = target.GetType().FullName + "." + name + "/" + args.Length;
			if (!methods.TryGetValue(key, out var method)) {
				for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && (m.GetParameters().Length == args.Length || m.GetParameters().Length == 0))
						.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				methods[key] = method;
			}
			if (method == null || target.destroyed) return null;
			object result = null;
			Guard(target.GetType().Name + "." + name, () => result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args));
			if (result is IEnumerator routine && target is MonoBehaviour mb) return StartCoroutine(mb, routine);
			return result;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StepRoutine(Coroutine c) { Guard("Coroutine of " + c.owner.GetType().Name, c.Advance); }
	}

	public static class Time {
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone = true;
		public float progress = 1;
	}

	public sealed class Coroutine : YieldInstruction {
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal bool done;
		object waitFor;
		float resumeAt;
		int yieldFrame;

		internal bool Ready() {
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is Coroutine c) return c.done;
			if (waitFor is AsyncOperation op) return op.isDone && Time.frameCount > yieldFrame;
			return Time.frameCount > yieldFrame;
		}

		internal void Step() {
			PlayerLoop.StepRoutine(this);
			if (!done && stack.Count == 0) done = true;
		}

		internal void Advance() {
			try {
				while (stack.Count > 0) {
					IEnumerator top = stack.Peek();
					if (!top.MoveNext()) { stack.Pop(); continue; }
					object current = top.Current;
					if (current is IEnumerator nested) { stack.Push(nested); continue; }
					waitFor = current;
					yieldFrame = Time.frameCount;
					if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
					return;
				}
			} catch {
				stack.Clear();
				throw;
			} finally {
				if (stack.Count == 0) done = true;
			}
		}
	}
}
