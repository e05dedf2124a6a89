/*
 * Keeps a capped pool of spawned effect objects for each effect kind and reuses them in turn once
 * a kind's pool is full. A single static instance is made on demand by init or addObject, or taken
 * by the first manager whose Start runs, and addObject parents new objects under it. addObject
 * either instantiates a new copy or moves the oldest pooled one to the new spot, then replays its
 * particle systems. A per-frame counter, reset in Update, lets only the first oneTimeNum spawns of
 * a frame play their sound.
 */
using UnityEngine;

[System.Serializable]
public class EffectAmountManager : MonoBehaviour
{
	[System.NonSerialized]
	static EffectAmountManager instance;
	
	/// <summary>
	/// One slot per EFFECTKIND below Max, matching objectArray; a kind whose max is 0 gets no effect
	/// at all from addObject.
	/// </summary>
	public int[] maxAmounts = new int[] {6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 1, 1, 6, 6, 6};
	public UnityScript.Lang.Array[] objectArray = new UnityScript.Lang.Array[22];
	
	/// <summary>
	/// Sound budget per frame; oneTimeNumCnt counts spawns since Update last reset it.
	/// </summary>
	[System.NonSerialized]
	public static int oneTimeNum = 1;
	
	[System.NonSerialized]
	static int oneTimeNumCnt;

	public virtual void Start()
	{
		if (instance == null)
		{
			instance = this;
		}

	}

	public virtual void Update()
	{
		oneTimeNumCnt = 0;
		
	}

	public static void init(int[] maxamount)
	{
		int i = 0;
		if (instance == null)
		{
			
	        GameObject g = new GameObject("EffectAmountManager");
			
			instance = g.AddComponent("EffectAmountManager") as EffectAmountManager;

	        // An oversized array is rejected with an error and no cap is changed.
	        if(maxamount.Length > instance.maxAmounts.Length)
	        {
	        	if(Debug.isDebugBuild)
	            Debug.LogError(" EffectAmountManager - Init maxamount.Length is Over maxAmounts.Length!");
	        }
	        else
	        {
		        // Only the first maxamount.Length kinds get fresh lists and new caps; later kinds
		        // keep their current values.
		        for (i = 0; i < maxamount.Length; i++)
				{
					instance.objectArray[i] = new UnityScript.Lang.Array();
					instance.maxAmounts[i] = maxamount[i];
				}
		 	}
		}
		else
		{
			// An existing manager first destroys all pooled objects, so re-initialising removes
			// every live effect.
			clearObject();
	        if(maxamount.Length > instance.maxAmounts.Length)
	        {
	        	if(Debug.isDebugBuild)
	            Debug.LogError(" EffectAmountManager - Init maxamount.Length is Over maxAmounts.Length!");
	        }
	        else
	        {
		        for (i = 0; i < maxamount.Length; i++)
				{
					instance.objectArray[i] = new UnityScript.Lang.Array();
					instance.maxAmounts[i] = maxamount[i];
				}
		    }
		}
		


	}

	
	public static GameObject addObject(int _idx, GameObject _go, Vector3 _pos, Quaternion _quaterion)
	{
		
		int i = 0;
		if (instance == null)
		{
			
	        GameObject g = new GameObject("EffectAmountManager");
			
			instance = g.AddComponent("EffectAmountManager") as EffectAmountManager;
			
	        for (i = 0; i < instance.objectArray.Length; i++)
				instance.objectArray[i] = new UnityScript.Lang.Array();
			
		}

		// A cap of 0 turns that kind off and returns null, so the caller gets no effect.
		if(instance.maxAmounts[_idx] == 0)
			return null;
		
        GameObject obj = null;
        AudioDynamicObjectOnStart objSound = null;
        
        
        // When the pool is full, the oldest object at index 0 is moved and appended to the end:
        // with a cap of 6 the seventh spawn reuses the first object, the eighth the second, and so
        // on.
        if (instance.objectArray[_idx].length >= instance.maxAmounts[_idx])
        {
			obj = (instance.objectArray[_idx][0] as GameObject);
			obj.transform.position = _pos;
			obj.transform.rotation = _quaterion;
			instance.objectArray[_idx].RemoveAt(0);
			instance.objectArray[_idx].Add(obj);
			
			// The post-increment compares the count from before this spawn, so with oneTimeNum 1
			// only the first spawn of a frame plays a sound.
			if (oneTimeNumCnt++ < oneTimeNum)
			{
				objSound = obj.GetComponent<AudioDynamicObjectOnStart>();
				if (objSound)
				{
					objSound.PlaySoundRand();
					
				}
			}


		}
		else
		{
			obj = Object.Instantiate(_go, _pos, _quaterion) as GameObject;
			instance.objectArray[_idx].Add(obj);
			obj.transform.parent = instance.transform;

			// A new object past the frame's sound budget has its sound switched off; within budget
			// it is left as spawned.
			if (oneTimeNumCnt++ >= oneTimeNum)
			{
				objSound = obj.GetComponent<AudioDynamicObjectOnStart>();
				if (objSound)
				{
					objSound.SetTurnOff(true);
				}
			}
		}
		
		// Every particle system in the object's hierarchy is restarted, so a reused object plays
		// its effect again.
		ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();

		for (i = 0; i < particles.Length; i++)
        {
			if(particles[i] != null)
	        particles[i].Play();
        }

		return obj;
	}

	public static void clearObject()
	{
		GameObject obj = null;
		// Reads instance directly, so a manager must already exist; null lists are skipped.
		for (int i = 0; i < instance.objectArray.Length; i++)
        {
			if(instance.objectArray[i] != null && instance.objectArray[i].length > 0)
			{
				for(int j = 0; j < instance.objectArray[i].length; j++)
				{
					obj =  (instance.objectArray[i][j] as GameObject);
					Destroy(obj);	
				}
				
				instance.objectArray[i].Clear();
			}
        }
	}
	

}
