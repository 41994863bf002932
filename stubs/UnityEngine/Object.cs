// Stand-in for Unity's UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Plain: just what the game's scripts and the host part (example, tests) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (obj is null || obj.destroyed) return;
			if (t > 0) PlayerLoop.Later(t, () => Destroy(obj));
			else if (!PlayerLoop.toDestroy.Contains(obj)) PlayerLoop.toDestroy.Add(obj);
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, null, null, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, null, null, parent); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent) {
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			// A Material or other non-GameObject asset is copied field by field in this stub, so
			// the copy shares reference fields, such as the Material's properties dictionary, with
			// the original; Unity's copy is independent.
			if (source == null) return original is null ? null : (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(map, parent);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map) if (pair.Value is Component comp && !(comp is Transform)) GameObject.Remap(comp, map);
			if (PlayerLoop.inFrame) PlayerLoop.AwakeNew();
			return map[original];
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		Transform trans;

		/// <summary>
		/// This stub accepts any string, while Unity throws when a tag that is not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			trans = AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (activeSelfFlag == value) return;
			var before = Tree().Where(g => g.activeInHierarchy).ToList();
			activeSelfFlag = value;
			foreach (var g in Tree()) {
				bool was = before.Contains(g);
				if (was == g.activeInHierarchy) continue;
				foreach (var b in g.components.OfType<Behaviour>().ToList())
					if (b.awoken && b.enabled) PlayerLoop.Send(b, was ? "OnDisable" : "OnEnable");
			}
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in trans.children.ToList())
				foreach (var g in child.gameObject.Tree()) yield return g;
		}


		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		// As Unity: the constructor may not look up objects or components; one that throws is logged and
		// leaves the component as far as its constructor got.
		public Component AddComponent(Type type) {
			var saved = Component.owner;
			Component.owner = this;
			var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { PlayerLoop.Guard(type.Name + " constructor", () => ctor.Invoke(c, null)); }
			finally { Component.owner = saved; }
			components.Add(c);
			if (PlayerLoop.inFrame) PlayerLoop.AwakeNew();
			return c;
		}

		public T GetComponent<T>() { NotConstructing("GetComponent"); return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { NotConstructing("GetComponent"); return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) {
			NotConstructing("GetComponent");
			return components.FirstOrDefault(c => {
				if (c.destroyed) return false;
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
				return false;
			});
		}
		public T[] GetComponents<T>() { NotConstructing("GetComponents"); return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }

		/// <summary>
		/// This stub matches the whole name only and does not read slashes as a path, whereas Unity
		/// follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { NotConstructing("Find"); return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		static void NotConstructing(string what) {
			if (Component.owner != null) throw new InvalidOperationException(what + " is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		internal override void DestroyNow() {
			foreach (Transform child in trans.children.ToList()) child.gameObject.DestroyNow();
			foreach (var c in components) c.destroyed = true;
			if (trans.parent != null) trans.parent.children.Remove(trans);
			all.Remove(this);
			destroyed = true;
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent) {
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelfFlag = activeSelfFlag };
			map[this] = copy;
			map[trans] = copy.trans;
			copy.trans.localPosition = trans.localPosition;
			copy.trans.localRotation = trans.localRotation;
			copy.trans.localScale = trans.localScale;
			if (parent != null) copy.trans.SetParent(parent, false);
			foreach (var c in components) {
				if (c is Transform || c.destroyed) continue;
				var cc = (Component)c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in trans.children.ToList()) child.gameObject.CloneTree(map, copy.trans);
			return copy;
		}

		internal static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var to) && f.FieldType.IsInstanceOfType(to)) f.SetValue(c, to);
		}
	}

	public class Component : Object {
		[ThreadStatic] internal static GameObject owner; // set while a component's constructor runs
		GameObject go;
		internal bool awoken;

		public Component() { go = owner; }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal Object CloneFor(GameObject copy) {
			var c = (Component)MemberwiseClone();
			c.go = copy;
			c.awoken = false;
			if (c is MonoBehaviour mb) mb.started = false;
			if (c is Renderer r) r.materials = r.materials.Select(m => new Material(m)).ToArray(); // each clone its own
			return c;
		}

		internal override void DestroyNow() {
			destroyed = true;
			go.components.Remove(this);
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return PlayerLoop.Send(this, methodName) as Coroutine; }
		public void Invoke(string methodName, float time) { PlayerLoop.Later(time, () => { if (this != null) PlayerLoop.Send(this, methodName); }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Debug {
		/// <summary>
		/// This stub prints to standard output, whereas Unity writes to its Console and log file.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
