using System;
using UnityEngine;

/// <summary>
/// Action slots of the shield enemies. AI_SHIELD_AWAKE plays AIAnimation_Enemy ids on this
/// component, so the shield keeps the enemy slot layout; ANIMATION_IDLE, ANIMATION_ATTACK and
/// ANIMATION_LIFT_MOVE are the enemy's.
/// </summary>
[Serializable]
public class AIAnimation_Shield : AIAnimation_Enemy
{
}
