using UnityEngine;

/// <summary>
/// Animator data per controller kind. The index comes from the weapon data (column 30) or the
/// NPC data and picks the controller name, the action table a ModelAnimator plays from, and the
/// reload and load clip times. Every controller has three layers: 0 body, 1 upper body (a one-time
/// action there blocks firing), 2 hurt.
/// </summary>
public static class AnimatorData
{
	// 0 Pistol, 1 Rifle, 2 Shotgun, 7 Rocket, 8 Shield, 9 Kidnapper, 10 Motorcycle, 13 Civilian.
	public static int Snipe = 3;
	public static int M60 = 4;
	public static int Grenade = 5;
	public static int Mgl = 6;
	public static int Hostage = 11;
	public static int Animal = 12;
	
	static string[] controllerName = new string[] {
		"Pistol", "Rifle", "Shotgun", "Snipe", "M60", "Grenade", "Mgl", "Rocket",
		"Shield", "Kidnapper", "Motorcycle", "Hostage", "Animal", "Civilian" };
	
	// Reload, fastest reload, load and fastest load times in seconds. The Reload Speed and Load
	// Speed parameters (0..1) pick a time between each pair, so a weapon's own times must lie
	// inside them.
	static float[][] clipTime = new float[][] {
		new float[] {2.0f, 0.8f, 1.0f, 0.3f},
		new float[] {3.0f, 1.0f, 1.2f, 0.4f},
		new float[] {1.0f, 0.3f, 1.2f, 0.4f},	// one shell per reload
		new float[] {3.5f, 1.2f, 1.5f, 0.5f},
		new float[] {4.5f, 1.5f, 1.5f, 0.5f},
		new float[] {1.0f, 0.3f, 1.0f, 0.3f},
		new float[] {4.0f, 1.2f, 1.2f, 0.4f},
		new float[] {4.0f, 1.2f, 1.2f, 0.4f},
		new float[] {3.0f, 1.0f, 1.2f, 0.4f} };	// every NPC kind
	
	static string[] layerName = new string[] {"Base Layer", "Upper", "Hurt"};
	
	static MyAnimatorListSet[] gunList, hostageList, animalList, civilianList, motorcycleList, kidnapperList;
	
	public static string getAnimatorController(int _idx)
	{
		return (_idx >= 0 && _idx < controllerName.Length) ? controllerName[_idx] : string.Empty;
	}
	
	public static float getTimeReload(int _idx) { return getClipTime(_idx, 0); }
	public static float getTimeReloadMax(int _idx) { return getClipTime(_idx, 1); }
	public static float getTimeLoad(int _idx) { return getClipTime(_idx, 2); }
	public static float getTimeLoadMax(int _idx) { return getClipTime(_idx, 3); }
	
	static float getClipTime(int _idx, int _col)
	{
		return clipTime[Mathf.Clamp(_idx, 0, clipTime.Length - 1)][_col];
	}
	
	/// <summary>
	/// The tables are built once and shared; ModelAnimator only reads them. An unknown index gets
	/// an empty table.
	/// </summary>
	public static MyAnimatorListSet[] getAnimatorData(int _idx)
	{
		if(gunList == null)
		{
			gunList = new MyAnimatorListSet[] {
				param("Giddy"),
				loop("Aim", 0), loop("Idle", 0), loop("Run Player", 0), loop("Run Left", 0), loop("Run Right", 0),
				loop("Roll", 0), loop("Lift", 0), loop("Kneel", 0), loop("Hide", 0), loop("Hide Left", 0), loop("Hide Right", 0),
				once("Hide Over", 0, false), once("Victory", 0, false), once("Die1", 0, false), once("Die2", 0, false), once("Die Over", 0, false),
				once("Shot", 1, false), once("Change", 1, false), once("Load", 1, false), once("Lanuch", 1, false),
				// A reload chambers a round at its end, except the shotgun's, which loads one shell.
				once("Reload", 1, true, "Reload", "Load"), once("Reload Shotgun", 1, true),
				once("Hurt1", 2, true), once("Hurt2", 2, true) };
			hostageList = new MyAnimatorListSet[] {
				param("Giddy"), param("Run"),
				loop("Walk", 0), loop("Idle", 0), loop("Idle2", 0), loop("Lift", 0), loop("Hide", 0),
				once("Thank", 0, false), once("Die1", 0, false), once("Die2", 0, false),
				once("Hurt1", 2, true), once("Hurt2", 2, true) };
			animalList = new MyAnimatorListSet[] { param("Run") };
			civilianList = new MyAnimatorListSet[] {
				param("Giddy"), loop("Run", 0),
				once("Action", 0, false), once("Action2", 0, false), once("Action3", 0, false),
				once("Die1", 0, false), once("Die2", 0, false) };
			motorcycleList = new MyAnimatorListSet[] {
				param("Giddy"), loop("Ride", 0), loop("Idle", 0), loop("Aim", 0),
				once("Shot", 1, false), once("Die1", 0, false), once("Die2", 0, false),
				once("Hurt1", 2, true), once("Hurt2", 2, true) };
			kidnapperList = new MyAnimatorListSet[] {
				param("Giddy"), loop("Lift", 0), loop("Idle", 0), loop("Aim", 0),
				once("Shot", 1, false), once("Reload", 1, true, "Reload", "Load"), once("Hostage Die", 1, false),
				once("Die1", 0, false), once("Die2", 0, false),
				once("Hurt1", 2, true), once("Hurt2", 2, true) };
		}
		if(_idx >= 0 && _idx <= 8)	return gunList;
		if(_idx == 9)				return kidnapperList;
		if(_idx == 10)				return motorcycleList;
		if(_idx == Hostage)			return hostageList;
		if(_idx == Animal)			return animalList;
		if(_idx == 13)				return civilianList;
		return new MyAnimatorListSet[0];
	}
	
	// A float parameter (Giddy, Run): ModelAnimator ramps it and never queues it.
	static MyAnimatorListSet param(string _name)
	{
		MyAnimatorListSet data = new MyAnimatorListSet();
		data.name = _name;
		return data;
	}
	
	// A looping state, left on until any later action on its layer closes it.
	static MyAnimatorListSet loop(string _name, int _layer)
	{
		MyAnimatorListSet data = once(_name, _layer, true);
		data.oneTime = false;
		data.interName = new string[] {""};
		return data;
	}
	
	// A one-time action through the given states of its layer (its own name if none are given).
	static MyAnimatorListSet once(string _name, int _layer, bool _interrupt, params string[] _states)
	{
		MyAnimatorListSet data = param(_name);
		data.layer = _layer;
		data.oneTime = true;
		data.interrupt = _interrupt;
		if(_states.Length == 0)	_states = new string[] {_name};
		data.stateName = new string[_states.Length];
		for(int i = 0; i < _states.Length; i++)
			data.stateName[i] = layerName[_layer] + "." + _states[i];
		return data;
	}
}
