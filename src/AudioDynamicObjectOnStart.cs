using UnityEngine;

/// <summary>
/// Sound of an effect: plays once when the effect starts, unless it was turned off first.
/// </summary>
[System.Serializable]
public class AudioDynamicObjectOnStart : AudioDynamicObject
{
	public bool isTurnOff = false;
	
	public virtual void Start()
	{
		PlaySoundRand();
	}
	
	/// <summary>
	/// A pooled effect calls this again each time it is reused.
	/// </summary>
	public virtual void PlaySoundRand()
	{
		if(!isTurnOff)
			PlaySound();
	}
	
	public virtual void SetTurnOff(bool _off)
	{
		isTurnOff = _off;
	}
}
