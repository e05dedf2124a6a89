using UnityEngine;

/// <summary>
/// One action of a ModelAnimator: the animator bool it sets (name), the layer it plays on and the
/// full "Layer.State" names it passes through, in order. A one-time action is queued and gates
/// its layer until its states end; a looping one stays on until a later action closes it.
/// </summary>
[System.Serializable]
public class MyAnimatorListSet
{
	public string name;
	public int layer;
	public string[] stateName = new string[0];
	// Bools pulsed for one frame when the action starts while another one plays.
	public string[] interParamName = new string[0];
	// For an interruptible loop: the actions on its layer that close it ("" = any action).
	public string[] interName = new string[0];
	public bool oneTime;
	// A playing one-time action marked interrupt may be replaced by the next action on its layer.
	public bool interrupt;
}
