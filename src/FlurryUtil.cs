/*
 * Static helpers that send analytics events through FlurryAndroid, each gated by
 * ConstInstance.useFlurry. FlurryInit has to run first to start the session. The other methods
 * build a dictionary of string parameters and log one named event.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryUtil : MonoBehaviour 
{
	public FlurryUtil()
	{
	}
	
	public static void FlurryInit ()
	{
		float time_limit = 120000; // kick 2 mins
		
		// isFlurryInit is set before the session starts, so repeated calls do nothing after the
		// first one.
		if(ConstInstance.useFlurry && ConstInstance.isFlurryInit == false)
		{
			ConstInstance.isFlurryInit = true;
			
			Dictionary<string, string>  parms = new Dictionary<string, string>();
			parms.Add("Device", SystemInfo.deviceModel+"_"+SystemInfo.operatingSystem);
			FlurryAndroid.setContinueSessionMillis((long)time_limit);
			FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", false, false, false);
			// Channel is added after the session starts but before BuildInfo is logged, so the
			// event carries both Device and Channel.
			parms.Add("Channel", ConstInstance.operatorChannel + "_" +ConstInstance.buildLocal);
			FlurryAndroid.logEvent("BuildInfo", parms);
			
			FlurryAndroid.onPageView();
		}
	}

	public static void FlurryWebLink (string url)
	{
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryWebLink="+url);
		
		if(ConstInstance.useFlurry)
		{
			Dictionary<string, string>  parms = new Dictionary<string, string>();
			parms.Add("Website", url);
			FlurryAndroid.logEvent("MyLinks",parms);
		}
	}
	
	public static void FlurryRating (bool isOK)
	{
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryRating="+isOK);
		
		if(ConstInstance.useFlurry)
		{
			Dictionary<string, string>  parms = new Dictionary<string, string>();
			parms.Add("Select", (isOK)?"OK":"Cancel");
			FlurryAndroid.logEvent("Rating",parms);
		}
	}

	public static void FlurryPlayGame ()
	{
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryPlayGame, Level="+ConstInstance.getCurrentLevelString());
		// Debug builds run these item lookups even when useFlurry is false.
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryPlayGame, MasterWeapon="+LevelData.ItemFullData[0][ConstInstance.getLevelDataEquipmentID(0)][LevelData.ITEM_ITEM_NAME]);
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryPlayGame, SecondaryWeapon="+LevelData.ItemFullData[1][ConstInstance.getLevelDataEquipmentID(1)][LevelData.ITEM_ITEM_NAME]);
		if(Debug.isDebugBuild)
		    Debug.Log("FlurryPlayGame, Character="+LevelData.ItemFullData[3][ConstInstance.getLevelDataEquipmentID(3)][LevelData.ITEM_ITEM_NAME]);
		
		if(ConstInstance.useFlurry)
		{
			Dictionary<string, string>  parms = new Dictionary<string, string>();
			parms.Add("Level", ConstInstance.getCurrentLevelString());
			
			// For each of categories 0, 1 and 3, ItemFullData is read with the equipped id for
			// that category to get the item's name.
			parms.Add("MasterWeapon", LevelData.ItemFullData[0][ConstInstance.getLevelDataEquipmentID(0)][LevelData.ITEM_ITEM_NAME]);
			
			parms.Add("SecondaryWeapon", LevelData.ItemFullData[1][ConstInstance.getLevelDataEquipmentID(1)][LevelData.ITEM_ITEM_NAME]);
			
			parms.Add("Character", LevelData.ItemFullData[3][ConstInstance.getLevelDataEquipmentID(3)][LevelData.ITEM_ITEM_NAME]);
			
			FlurryAndroid.logEvent("PlayGame",parms);
		}
	}
}
