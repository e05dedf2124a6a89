// Stand-in for the UnityScript runtime's dynamic Array (UnityScript.Lang.Array).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }

		// An array of n empty slots.
		public Array(int length)
		{
			for (int i = 0; i < length; i++) items.Add(null);
		}

		// A single collection argument gives its elements, as in new Array(someArray); a null array
		// gives an empty Array.
		public Array(params object[] values)
		{
			if (values == null) return;
			if (values.Length == 1 && values[0] is IEnumerable e && !(values[0] is string))
				foreach (object o in e) items.Add(o);
			else
				items.AddRange(values);
		}

		public object this[int index]
		{
			get { return items[index]; }
			// Writing past the end grows the array, as the scripts rely on.
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}

		public int length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public void Add(object value) { items.Add(value); }
		public void Clear() { items.Clear(); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public void Sort() { items.Sort(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		// A typed System.Array (e.g. float[]) holding the elements, converted to the element type.
		public System.Array ToBuiltin(Type type)
		{
			return ToTyped(items, type);
		}

		internal static System.Array ToTyped(IEnumerable values, Type type)
		{
			List<object> list = new List<object>();
			foreach (object o in values) list.Add(o);
			System.Array result = System.Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
				result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(list[i], type), i);
			return result;
		}
	}
}
