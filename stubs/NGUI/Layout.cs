// Stand-in for NGUI's UITable and NGUIMath.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;

	// The callers place each cell themselves and read no layout back.
	public void Reposition() { }
}

public static class NGUIMath
{
	// Widgets have no drawn size here, so each counts as the point where it stands.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
		Vector3 min = widgets[0].transform.position, max = min;
		foreach (UIWidget w in widgets)
		{
			Vector3 p = w.transform.position;
			min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
			max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	// Offset that moves the rectangle (minRect..maxRect) so it covers the area when larger than it,
	// or lies inside it when smaller.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x),
			Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		bool larger = max - min > areaMax - areaMin;
		if (larger ? min > areaMin : min < areaMin) return areaMin - min;
		if (larger ? max < areaMax : max > areaMax) return areaMax - max;
		return 0f;
	}
}
