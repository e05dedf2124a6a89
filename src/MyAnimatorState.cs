using UnityEngine;

/// <summary>
/// A state queued on one layer of a ModelAnimator; cnt is the animator time waited for it.
/// </summary>
public class MyAnimatorState
{
	public string name;
	public int layer;
	public float cnt;
	
	public MyAnimatorState(string _name, int _layer)
	{
		name = _name;
		layer = _layer;
		cnt = 0;
	}
}
