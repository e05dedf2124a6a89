// Stand-in for UnityEngine.Input: one touch (finger 0) and keys, fed by EngineHost.Tap/Aim/Key
// between frames and moved on at the end of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27, E = 101, R = 114, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Input
	{
		static Touch touch;
		static bool touching;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> oneFrame = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touching ? 1 : 0; } }
		/// <summary>
		/// Any index gives finger 0's touch, where Unity throws for an index not below touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return touch; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Always false for any name, where Unity gives the button's state and throws for a button
		/// not set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return false; }

		internal static void Tap(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0f);
			touch = new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began };
			touching = true;
			down.Add(KeyCode.Mouse0);
			keys.Add(KeyCode.Mouse0);
			oneFrame.Add(KeyCode.Mouse0);
		}
		internal static void Aim(float x, float y) { mousePosition = new Vector3(x, y, 0f); }
		internal static void Key(KeyCode key) { down.Add(key); keys.Add(key); oneFrame.Add(key); }

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode k in oneFrame) keys.Remove(k);
			oneFrame.Clear();
			if (!touching) return;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) touching = false;
			else touch.phase = TouchPhase.Ended;
		}
		internal static void Clear()
		{
			touching = false;
			down.Clear(); keys.Clear(); oneFrame.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
