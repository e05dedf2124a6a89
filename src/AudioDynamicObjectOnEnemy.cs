using UnityEngine;

/// <summary>
/// Voice set of an enemy model; ModelHP plays it on death, kept apart by AudioAmountManager. The
/// gun shop preview removes it from the player model.
/// </summary>
[System.Serializable]
public class AudioDynamicObjectOnEnemy : AudioDynamicObject
{
}
