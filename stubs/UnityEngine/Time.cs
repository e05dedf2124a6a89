// Stand-in for UnityEngine.Time: advanced by EngineHost.Step, one 0.02 s step a frame (scaled by
// timeScale), so every run repeats.
namespace UnityEngine
{
	public class Time
	{
		public static float deltaTime { get { return EngineHost.deltaTime; } }
		public static float time { get { return (float)EngineHost.time; } }
		public static float realtimeSinceStartup { get { return (float)EngineHost.realtime; } }
		public static int frameCount { get { return EngineHost.frameCount; } }
		public static float timeScale { get { return EngineHost.timeScale; } set { EngineHost.timeScale = value; } }
	}
}
