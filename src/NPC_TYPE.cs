/*
 * Bit flags for NPC categories, one bit each, so SHORT | LONG equals 5.
 */
using System;

[Serializable]
public enum NPC_TYPE 
{
    SHORT =     1 << 0,
    MIDDLE =    1 << 1,
    LONG =      1 << 2,
    MOTORCYCLE =1 << 3,
    KIDNAPPER = 1 << 4,
    SHIELD =    1 << 5,
    ANIMAL_LAND=1 << 6,
    ANIMAL_FLY =1 << 7,
    HOSTAGE =   1 << 8,
    CIVILIAN =  1 << 9,
    GRENADE =   1 << 10,
};
