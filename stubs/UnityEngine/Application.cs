// Stand-in for UnityEngine's Application, Resources, Debug, Screen and SystemInfo: levels and
// resources come from what the host registered with EngineHost; URLs and Quit are printed.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }
	public enum SystemLanguage { English }

	public class Application
	{
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string persistentDataPath { get { return EngineHost.DataPath; } }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { EngineHost.RequestLoad(name, true); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit()
		{
			Console.WriteLine("Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public class Resources
	{
		public static Object Load(string path) { return EngineHost.LoadResource(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return EngineHost.LoadResource(path, systemTypeInstance); }
		public static void UnloadAsset(Object assetToUnload) { EngineHost.UnloadResource(assetToUnload); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class Debug
	{
		public static bool isDebugBuild { get { return EngineHost.Development; } }
		/// <summary>
		/// Messages print only while EngineHost.Development is set; Unity's Debug.Log writes them
		/// in release builds too.
		/// </summary>
		public static void Log(object message) { if (EngineHost.Development) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (EngineHost.Development) Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { if (EngineHost.Development) Console.WriteLine("Error: " + message); }
	}

	public class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen, where Unity reports the device's real resolution.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return "Stand-in OS"; } }
	}
}
