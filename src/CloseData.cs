using UnityEngine;

/// <summary>
/// An animator bool that ModelAnimator turns off when cnt, counted down once a frame, runs out.
/// </summary>
public class CloseData
{
	public string name;
	public int cnt;
	
	public CloseData(string _name, int _cnt)
	{
		name = _name;
		cnt = _cnt;
	}
}

/// <summary>
/// A looping action left on until an action named in interName is played on its layer.
/// </summary>
public class NeedCloseData
{
	public string name;
	public int layer;
	public string[] interName;
	
	public NeedCloseData(string _name, int _layer, string[] _interName)
	{
		name = _name;
		layer = _layer;
		interName = _interName;
	}
}
