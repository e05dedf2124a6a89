using UnityEngine;

/// <summary>
/// Orders RaycastHit values nearest first, for System.Array.Sort.
/// </summary>
public class RaycastSorter : System.Collections.IComparer
{
	public int Compare(object a, object b)
	{
		return ((RaycastHit)a).distance.CompareTo(((RaycastHit)b).distance);
	}
}
