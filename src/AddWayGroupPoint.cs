/*
 * Provides editor context-menu actions that restructure the EnemyWayPoint hierarchy. They can
 * group each path under a new parent object, undo that grouping, or set waypoint colliders as
 * triggers. Each action rebuilds the waypoint lists before it reads them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AddWayGroupPoint : MonoBehaviour
{
    public GameObject groupPoint;
	
	[ContextMenu("GenerateWayGroupPoint")]
	public void GenerateWayGroupPoint()
	{
		EnemyWayPoint.RebuildWaypointList();
		GameObject tempGameObject = null;
		string foldername = null;
		EnemyWayPoint tempEnemyWayPoint = null;
		if(groupPoint)
		{
			foreach(var pathID in EnemyWayPoint.waypointHashtable.Keys)
			{
				tempEnemyWayPoint = (EnemyWayPoint.waypointHashtable[pathID] as UnityScript.Lang.Array)[0] as EnemyWayPoint;
				if(tempEnemyWayPoint)
				{
					foldername = tempEnemyWayPoint.transform.parent.name;
					// Only paths whose first waypoint sits directly in a "Fixed" or "FollowCamera"
					// folder are grouped.
					if(foldername == "Fixed" || foldername == "FollowCamera")
					{
						tempGameObject = GameObject.Instantiate(groupPoint) as GameObject;
						tempGameObject.transform.parent = tempEnemyWayPoint.transform.parent;
						// The group is placed at the world origin before the waypoints are
						// reparented, and the waypoints keep their world positions.
						tempGameObject.transform.position = Vector3.zero;
						foreach(EnemyWayPoint tempEnemyWayPoint2 in (IEnumerable)EnemyWayPoint.waypointHashtable[pathID])
						{
							tempEnemyWayPoint2.transform.parent = tempGameObject.transform;
							if(tempEnemyWayPoint2.stepID == 0)
							{
								// The group takes its name from the step-0 waypoint, so pointID 7
								// gives "note_0007".
								tempGameObject.name = tempEnemyWayPoint2.note + "_" + string.Format("{0:0000}",tempEnemyWayPoint2.pointID);
							}
						}
					}
				}
			}
		}
	}
	
	[ContextMenu("unGroupPoint")]
	public void unGroupPoint()
	{
		EnemyWayPoint.RebuildWaypointList();
		string foldername = null;
		foreach(EnemyWayPoint enemyWayPoint in EnemyWayPoint.waypoints)
		{
			foldername = enemyWayPoint.transform.parent.name;
			// Waypoints that sit in a group are moved up one level. The group is destroyed only
			// once its last child has left it.
			if(foldername != "Fixed" && foldername != "FollowCamera" && !foldername.Contains("sort"))
			{
				Transform parent = enemyWayPoint.transform.parent;
				enemyWayPoint.transform.parent = parent.parent;
				
				if(parent.childCount == 0)
					GameObject.DestroyImmediate(parent.gameObject,true);
			}
		}
	}
	
	[ContextMenu("setTrigger")]
	public void setTrigger()
	{
		EnemyWayPoint.RebuildWaypointList();
		foreach(EnemyWayPoint enyWayPoint in EnemyWayPoint.waypoints)
		{
			if(enyWayPoint.collider)
				enyWayPoint.collider.isTrigger = true;
		}
	}

}
