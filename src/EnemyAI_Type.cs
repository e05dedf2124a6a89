/*
 * Two bit-flag sets for enemy behaviour; AWAKE is 8 in one and 4 in the other.
 */
using System;
[Serializable]
public enum EnemyAI_Type
{
    LIFT    = 1 << 0,           
	MOVING  = 1 << 1,    
    RUNNING_ATTACK  = 1 << 2,
    AWAKE  = 1 << 3,    
};
[Serializable]
public enum EnemyAI_Type_Shield
{
    LIFT    = 1 << 0,
    MOVING  = 1 << 1,
    AWAKE   = 1 << 2,
};
