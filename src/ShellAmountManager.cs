/*
 * Caps how many shell objects stay in the scene by keeping them in a first-in, first-out list
 * under one static manager that is made on first use. Add parents each new shell under the manager
 * and, once the list is at maxAmounts, destroys the oldest first. Init clears or creates the
 * manager and sets the cap.
 */
using UnityEngine;

[System.Serializable]
public class ShellAmountManager : MonoBehaviour
{
	[System.NonSerialized]
	static ShellAmountManager instance;
	
	public System.Object ClearAllObject = null;
	public int maxAmounts = 20;
	public UnityScript.Lang.Array objectArray = new UnityScript.Lang.Array();
	
	public float farDistance = -10.0f;

	public virtual void Start()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public static void createObject()
	{
		if (instance == null)
		{
	        GameObject g = new GameObject("ShellAmountManager");
		    instance = g.AddComponent("ShellAmountManager") as ShellAmountManager;
		    instance.objectArray = new UnityScript.Lang.Array();
		}		
		
	}

	public static void Init(int maxamount)
	{
		if (instance == null)
			createObject();
		else
			Clear();	

		
        instance.maxAmounts = maxamount;
        

	}

	public static bool getDistanceCanAdd(float distance_z)
	{
		if (instance == null)
			createObject();

		// Accepts distances at or beyond farDistance: with -10, a distance of -12 is refused and
		// -10 or -5 are allowed.
		if(instance.farDistance > distance_z)
			return false;

		return true;
	
	}
	

	public static void Add(GameObject go)
	{
		if (instance == null)
			createObject();
			
        GameObject obj = null;
        
        // With the default cap of 20, the 21st shell destroys the first before it is appended.
        if (instance.objectArray.length >= instance.maxAmounts)
        {
			obj = (instance.objectArray[0] as GameObject);
			if(obj != null)
			Destroy(obj);
			instance.objectArray.RemoveAt(0);
		}
		
		instance.objectArray.Add(go);
		go.transform.parent = instance.transform;
	}

	public static void Clear()
	{
		GameObject obj = null;
		
		// Reads instance directly, so Init or Add must have created the manager first.
		if(instance.objectArray.length > 0)
		{
			for(int i = 0; i < instance.objectArray.length; i++)
			{
				obj =  (instance.objectArray[i] as GameObject);
				Destroy(obj);	
			}
			
			instance.objectArray.Clear();
		}
		
	}
}
