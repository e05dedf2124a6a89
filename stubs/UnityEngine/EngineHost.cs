// Stand-in for the Unity player loop itself: the host (player/ and tests) registers scenes and
// resources, steps frames and feeds input; this file keeps the scene objects, the frame order,
// the lifecycle calls by name, coroutines, pending destroys and level loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<string> loaded = new List<string>();
		static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>>();

		// While > 0, new components wait for their Awake (scene building, Instantiate's copying).
		internal static int suspend;
		static int assetDepth;
		static bool inFrame, loading;
		internal static double time, realtime;
		internal static float deltaTime, timeScale = 1f;
		internal static int frameCount;
		internal static string loadedLevelName = "";
		static string dataPath = "save";

		public static string DataPath
		{
			// Created on each read under the working directory ("save" unless set); Unity's
			// persistentDataPath is a fixed folder the platform gives the app.
			get { Directory.CreateDirectory(dataPath); return Path.GetFullPath(dataPath); }
			set { dataPath = value; }
		}
		public static bool Development { get; set; }
		public static bool QuitRequested { get; internal set; }
		public static IReadOnlyList<string> LoadedScenes { get { return loaded; } }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}
		public static void RegisterResource(string path, Func<Object> build) { resources[path] = build; }

		public static void Tap(float x, float y) { Input.Tap(x, y); }
		public static void Aim(float x, float y) { Input.Aim(x, y); }
		public static void Key(KeyCode key) { Input.Key(key); }
		// The GUILayout buttons drawn in the last frame; PressGUI presses one of them in the next frame.
		public static IReadOnlyList<string> GUIButtons { get { return GUILayout.drawn; } }
		public static bool PressGUI(string label)
		{
			if (!GUILayout.drawn.Contains(label)) return false;
			GUILayout.pressed = label;
			return true;
		}

		public static void Step()
		{
			inFrame = true;
			try
			{
				// Every frame lasts a fixed 0.02 seconds of game time scaled by timeScale, and
				// realtime always grows by 0.02, where Unity measures real frame time.
				deltaTime = 0.02f * timeScale;
				time += deltaTime;
				realtime += 0.02;
				frameCount++;
				for (bool any = true; any;)
				{
					any = false;
					foreach (MonoBehaviour mb in Behaviours())
						if (mb.live && !mb.started && !mb.destroyed) { mb.started = any = true; Call(mb, "Start"); }
				}
				if (deltaTime > 0f)
				{
					// FixedUpdate runs once per frame with that same deltaTime, where Unity runs
					// it zero or more times a frame at its fixed timestep.
					Each("FixedUpdate");
					Physics.Simulate(deltaTime);
				}
				Each("Update");
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
					else if (co.Ready) co.Advance();
				}
				coroutines.RemoveAll(c => c.done);
				Each("LateUpdate");
				// A frame with a GUI press has the event pass, then a repaint pass that draws its effect.
				for (int pass = GUILayout.pressed != null ? 2 : 1; pass > 0; pass--)
				{
					GUILayout.drawn.Clear();
					// Unity calls OnGUI once per GUI event (layout, repaint, input); here this
					// runs once a frame, or twice when a press is pending.
					Each("OnGUI");
					GUILayout.pressed = null;
				}
				for (int i; (i = destroyQueue.FindIndex(d => d.Value <= time + 1e-6)) >= 0;)
				{
					Object o = destroyQueue[i].Key;
					destroyQueue.RemoveAt(i);
					DestroyNow(o);
				}
				LoadPending();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
		}

		// The application closes (the host's quit, the end of its input, or Application.Quit): every
		// loaded object, kept ones too, is destroyed, so each OnDestroy runs once, as on Unity's quit.
		public static void Close()
		{
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			loaded.Clear();
		}

		public static void Reset()
		{
			foreach (GameObject go in scene) MarkDestroyed(go);
			scene.Clear(); coroutines.Clear(); destroyQueue.Clear(); pendingLoads.Clear();
			scenes.Clear(); sceneOrder.Clear(); loaded.Clear(); resources.Clear(); assets.Clear(); GUILayout.drawn.Clear();
			suspend = assetDepth = frameCount = 0;
			inFrame = loading = QuitRequested = false;
			time = realtime = 0;
			deltaTime = 0f;
			timeScale = 1f;
			loadedLevelName = "";
			Input.Clear();
			Physics.Reset();
			Random.Reset();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && mb.started && !mb.destroyed) Call(mb, method);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) go.isAsset = true;
			else scene.Add(go);
		}
		internal static GameObject[] SceneObjects() { return scene.ToArray(); }

		// Brings a script's Awake/OnEnable/OnDisable up to date with its object's active flags.
		internal static void Sync(MonoBehaviour mb)
		{
			if (suspend > 0 || mb.destroyed || mb.gameObject.isAsset) return;
			if (!mb.gameObject.activeInHierarchy)
			{
				if (mb.live) { mb.live = false; StopCoroutines(mb); Call(mb, "OnDisable"); }
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabledValue && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
			else if (!mb.enabledValue && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
		}
		internal static void SyncTree(GameObject go)
		{
			if (suspend > 0 || go.isAsset) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Sync(mb);
			foreach (Transform child in go.transform.children.ToArray()) SyncTree(child.gameObject);
		}
		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb) co.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				Leave(go);
				go.transform.SetParentRaw(null);
				MarkDestroyed(go);
				scene.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component c)
			{
				// Unity reports an error for destroying a Transform; here the request is skipped
				// without a word.
				if (c is Transform) return;
				if (c is MonoBehaviour mb) Leave(mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Leave(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Leave(mb);
			foreach (Transform child in go.transform.children.ToArray()) Leave(child.gameObject);
		}
		static void Leave(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			StopCoroutines(mb);
			if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			if (mb.awoken) Call(mb, "OnDestroy");
		}
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// Inside a frame (or a load) a level loads once the frame (or that load) is over.
		internal static void RequestLoad(string name, bool additive)
		{
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
			if (!inFrame && !loading) LoadPending();
		}
		static void LoadPending()
		{
			loading = true;
			try
			{
				while (pendingLoads.Count > 0)
				{
					KeyValuePair<string, bool> l = pendingLoads[0];
					pendingLoads.RemoveAt(0);
					Load(l.Key, l.Value);
				}
			}
			finally { loading = false; }
		}
		static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
					if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
				loaded.Clear();
				loadedLevelName = name;
			}
			loaded.Add(name);
			// A name never registered still clears the old level and leaves an empty scene, where
			// Unity reports the level as missing and does not load.
			if (scenes.TryGetValue(name, out Action build))
			{
				suspend++;
				try { build(); }
				finally { suspend--; }
			}
			else Console.WriteLine("No scene registered as " + name + ": the scene is empty");
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null) SyncTree(go);
			// The level number is the scene's place in RegisterScene order (-1 if never
			// registered), where Unity passes its build index.
			object level = sceneOrder.IndexOf(name);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.live && !mb.destroyed)
				{
					MethodInfo m = FindMethod(mb.GetType(), "OnLevelWasLoaded", level);
					if (m != null) Invoke(m, mb, m.GetParameters().Length == 1 ? new[] { level } : null);
				}
		}

		internal static Object LoadResource(string path, Type type)
		{
			Object o;
			if (resources.TryGetValue(path, out Func<Object> build))
			{
				if (!assets.TryGetValue(path, out o) || Object.IsNull(o))
				{
					assetDepth++;
					try { o = build(); }
					finally { assetDepth--; }
					assets[path] = o;
				}
				if (type.IsInstanceOfType(o)) return o;
				if (o is GameObject g && typeof(Component).IsAssignableFrom(type) && g.GetComponent(type) is Component c) return c;
			}
			// A path with no builder, or whose asset lacks the type, gets a new blank object of
			// the type named after the path's last segment, cached per path and type; Unity's
			// Resources.Load returns null there.
			if (type == typeof(Object)) type = typeof(GameObject);
			string key = path + "|" + type.FullName;
			if (assets.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			assetDepth++;
			try
			{
				if (type == typeof(GameObject)) o = new GameObject(name);
				else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(name).AddComponent(type);
				else { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
			}
			finally { assetDepth--; }
			return assets[key] = o;
		}
		internal static void UnloadResource(Object asset)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(assets))
				if (ReferenceEquals(p.Value, asset)) assets.Remove(p.Key);
		}

		// A script class by name, in any loaded assembly (the game's included).
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) break;
				t = null;
			}
			if (t != null) types[name] = t;
			return t;
		}

		// A method of that name declared by the script or its bases (public or not): with one
		// parameter taking the value if there is one, else without parameters.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			if (!methods.TryGetValue((type, name), out List<MethodInfo> found))
			{
				found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) found.Add(m);
				methods[(type, name)] = found;
			}
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (value != null ? ps[0].ParameterType.IsInstanceOfType(value) : !ps[0].ParameterType.IsValueType)) one = m;
			}
			return value != null ? one ?? none : none ?? one;
		}

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, null);
			if (m != null && m.GetParameters().Length == 0) Invoke(m, mb, null);
		}

		// As in Unity, an exception in a script is reported and the frame goes on.
		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				if (r is System.Collections.IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException, target, m.Name); }
		}
		internal static void Report(Exception ex, object target, string where)
		{
			Console.Error.WriteLine("Exception in " + (target != null ? target.GetType().Name + "." : "") + where + ": " + ex);
		}
	}
}
