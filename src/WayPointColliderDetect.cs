using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger volume carried with the camera in dynamic (moving camera) levels. It keeps the
/// waypoints whose colliders are inside it, the ones new NPCs may start from.
/// </summary>
[System.Serializable]
public class WayPointColliderDetect : MonoBehaviour
{
	static List<EnemyWayPoint> points = new List<EnemyWayPoint>();
	
	public virtual void OnTriggerEnter(Collider other)
	{
		EnemyWayPoint point = other.GetComponent<EnemyWayPoint>();
		if(point && !points.Contains(point))
			points.Add(point);
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		EnemyWayPoint point = other.GetComponent<EnemyWayPoint>();
		if(point)
			points.Remove(point);
	}
	
	public virtual void OnDestroy()
	{
		points.Clear();
	}
	
	public static UnityScript.Lang.Array getColliderWayPoints()
	{
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		foreach(EnemyWayPoint point in points)
			if(point)
				result.Add(point);
		return result;
	}
}
