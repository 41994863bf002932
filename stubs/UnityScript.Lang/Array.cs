// Stand-in for the UnityScript runtime (UnityScript.Lang): the JavaScript-style Array that grows when
// an index past its end is set, and the enumerator helpers of compiled for-in loops.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		List<object> items = new List<object>();

		public object this[int index] {
			get { return index < items.Count ? items[index] : null; }
			set {
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
		public int length { get { return items.Count; } }
		public void Add(object value) { items.Add(value); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object obj) {
			if (obj is IEnumerator e) return e;
			if (obj is IEnumerable en) return en.GetEnumerator();
			return new[] { obj }.GetEnumerator();
		}

		// Writes a changed loop variable back into the collection; enumerations of children need nothing.
		public static void Update(IEnumerator enumerator, object newValue) {}
	}
}
