using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the explosions alive at once. Past maxAmount a new explosion still does its damage but
/// is silenced, so a row of crates going off together is heard a few times only.
/// </summary>
public static class BombEffectAmountManager
{
	public static int maxAmount = 3;
	static List<GameObject> objects = new List<GameObject>();
	
	public static void Add(GameObject objBoom)
	{
		objects.RemoveAll(o => !o);
		if(objects.Count >= maxAmount)
			foreach(AudioDynamicObjectOnStart sound in objBoom.GetComponentsInChildren<AudioDynamicObjectOnStart>())
				sound.SetTurnOff(true);
		objects.Add(objBoom);
	}
}
