// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that UnityScript code compiled to C#
// calls: the dynamic conversions, equality and '+' of UnityScript, done for real.
using System;
using System.Linq;
using System.Reflection;


namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		static bool IsNumber(object o) {
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
		}

		public static object Coerce(object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumber(value) && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType);
			var op = value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(toType.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (op != null) return op.Invoke(null, new[] { value });
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static bool EqualityOperator(object lhs, object rhs) {
			if (lhs == null) return rhs == null || rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
	}
}
