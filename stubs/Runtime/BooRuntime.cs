// Stand-in for the Boo runtime helpers the converted UnityScript calls
// (Boo.Lang.Runtime.RuntimeServices).
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts value to type: arrays and UnityScript Arrays element by element, numbers via
		// System.Convert; anything else must already be of the type.
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(UnityScript.Lang.Array) && value is IEnumerable e && !(value is string))
				return new UnityScript.Lang.Array(e);
			if (type.IsArray && value is IEnumerable items && !(value is string))
				return UnityScript.Lang.Array.ToTyped(items, type.GetElementType());
			if ((type.IsPrimitive || type == typeof(decimal)) && value is IConvertible)
				return Convert.ChangeType(value, type);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + type);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			// Unity objects use their own equality: a destroyed one equals null.
			if ((lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object))
				return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			if (lhs == null || rhs == null) return false;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint
				|| o is long || o is ulong || o is float || o is double || o is decimal;
		}

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is UnityEngine.Object o) return o;
			if (value is string s) return s.Length > 0;
			if (IsNumber(value)) return Convert.ToDouble(value) != 0;
			return true;
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
	}
}
