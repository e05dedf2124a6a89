using UnityEngine;

/// <summary>
/// Voice of an enemy model, heard once when the enemy enters the fight (its first active frame;
/// the prepared copies wait inactive). The gun shop preview removes it from the player model.
/// </summary>
[System.Serializable]
public class AudioDynamicObjectOnEnemy : AudioDynamicObject
{
	public virtual void Start()
	{
		PlaySound();
	}
}
