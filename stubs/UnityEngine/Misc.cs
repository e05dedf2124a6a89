// Stand-in for UnityEngine's sound, rendering, particles, immediate-mode GUI, gizmos and editor
// attributes: nothing is drawn or played; components only hold the values they are given; a
// GUILayout button can be pressed by its label.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}

	// Each renderer gets its own copy of the shared material on first use of 'material', as in Unity.
	public class Renderer : Component
	{
		Material own;
		public Material sharedMaterial;
		public Material material
		{
			get { return own ?? (own = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); }
			set { own = value; }
		}
		internal override void OnCloned() { if (own != null) own = new Material(own); }
	}

	public class MeshFilter : Component { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture : Object { }

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public sealed class GUILayoutOption { }

	public class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		// A button is pressed by its label (EngineHost.PressGUI): it returns true once, in the next
		// frame that draws it. The labels drawn in the last frame are kept for the host to show.
		internal static readonly System.Collections.Generic.List<string> drawn = new System.Collections.Generic.List<string>();
		internal static string pressed;
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			drawn.Add(text);
			if (text != pressed) return false;
			pressed = null;
			return true;
		}
	}

	public class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string name) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspectorAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponentAttribute : Attribute
	{
		internal readonly Type required;
		public RequireComponentAttribute(Type requiredComponent) { required = requiredComponent; }
	}
}
