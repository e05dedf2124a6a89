/*
 * At start, activates each assigned debug object and all of its children, skipping empty slots.
 */
using UnityEngine;

public class showDebugObject : MonoBehaviour 
{
	public GameObject[] debugObjects;

	public void  Start ()
	{
		if(debugObjects.Length > 0)
		{
			for(var i=0; i< debugObjects.Length; i++)
			{
				if(debugObjects[i])
				    debugObjects[i].SetActiveRecursively(true);
			}
		}
	}
}
