// Stands in for UnityEngine.Camera: projection between the world and the screen (Screen.width x
// Screen.height pixels) from the camera's transform, in perspective.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		const float nearClipPlane = 0.3f;

		// The viewport, as fractions of the screen.
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// Half the view's extent at depth 1.
		Vector2 HalfExtent
		{
			get
			{
				Rect p = pixelRect;
				float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(h * p.width / p.height, h);
			}
		}

		// The screen point's place in camera space at depth z.
		Vector3 ToCameraSpace(Vector3 screen, float z)
		{
			Rect p = pixelRect;
			Vector2 e = HalfExtent;
			float nx = (screen.x - p.x) / p.width * 2f - 1f, ny = (screen.y - p.y) / p.height * 2f - 1f;
			return new Vector3(nx * e.x * z, ny * e.y * z, z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ToCameraSpace(position, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}

		// x, y in pixels; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect p = pixelRect;
			Vector2 e = HalfExtent;
			float k = c.z == 0f ? 1f : c.z;
			return new Vector3(p.x + (c.x / (e.x * k) + 1f) * 0.5f * p.width, p.y + (c.y / (e.y * k) + 1f) * 0.5f * p.height, c.z);
		}
	}
}
