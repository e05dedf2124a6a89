// Stand-in for UnityEngine's object model: Object (names, "fake null" once destroyed, Destroy,
// Instantiate as a deep copy of the object tree, FindObject(s)OfType, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		internal virtual string Name { get { return _name; } set { _name = value; } }
		public string name { get { return Name; } set { Name = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.destroyQueue.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + t));
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (!IsNull(go)) go.transform.root.gameObject.keep = true;
		}

		// Live scene objects on active GameObjects, as Unity does; the array has the asked element type.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), original.GetType(), typeof(Object));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			EngineHost.suspend++;
			GameObject root;
			try
			{
				root = CloneTree(src, null, map);
				foreach (KeyValuePair<object, object> p in map)
					if (p.Key is Component from && !(from is Transform))
					{
						var to = (Component)p.Value;
						if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabledValue;
						CopyFields(from, to, map, from.GetType(), typeof(Behaviour));
						to.OnCloned();
					}
			}
			finally { EngineHost.suspend--; }
			root.name = src.name + "(Clone)";
			if (place) { root.transform.position = position; root.transform.rotation = rotation; }
			else { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
			EngineHost.SyncTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelfValue = src.activeSelfValue;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = go.AddRaw((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in st.children.ToArray())
				CloneTree(child.gameObject, t, map);
			return go;
		}

		// Every instance field declared below 'stop' (the engine's own bookkeeping stays out).
		static void CopyFields(object from, object to, Dictionary<object, object> map, Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out object c) ? c : v;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) list.Add(Remap(e, map));
				return list;
			}
			// A serializable class of the game's (e.g. MyHandWeapon) is copied by value, as Unity serializes it.
			if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && !vt.FullName.StartsWith("System."))
			{
				object copy = Activator.CreateInstance(vt, true);
				CopyFields(v, copy, map, vt, typeof(object));
				return copy;
			}
			return v;
		}
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
	}

	public class TrackedReference { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double waitUntil = double.MinValue;
		internal Coroutine waitFor;
		internal int lastFrame = -1;

		// Runs until the next yield that waits.
		internal void Advance()
		{
			lastFrame = Time.frameCount;
			waitUntil = double.MinValue;
			waitFor = null;
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { EngineHost.Report(ex, owner, "coroutine"); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is WaitForSeconds w) { waitUntil = EngineHost.time + w.seconds; return; }
				if (y is Coroutine c) { waitFor = c; return; }
				if (y is IEnumerator n) { stack.Push(n); continue; }
				return;
			}
		}

		internal bool Ready
		{
			get { return lastFrame != Time.frameCount && EngineHost.time >= waitUntil - 1e-6 && (waitFor == null || waitFor.done); }
		}
	}
}
