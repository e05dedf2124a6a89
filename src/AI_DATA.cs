/*
 * Gives each AI variant a numeric id, with every role other than the weapon variants in its own
 * block of a hundred values.
 */
using UnityEngine;

public enum AI_DATA
{
    /// <summary>
    /// The first twenty ids are weapon variants in runs of five: pistol 0-4, assault 5-9, sniper
    /// 10-14, grenade 15-19.
    /// </summary>
    PISTOL_01 = 0,
    PISTOL_02 = 1,
    PISTOL_03 = 2,
    PISTOL_04 = 3,
    PISTOL_05 = 4,
    ASSAULT_01 = 5,
    ASSAULT_02 = 6,
    ASSAULT_03 = 7,
    ASSAULT_04 = 8, 
    ASSAULT_05 = 9,
    SNIPER_01 = 10,
    SNIPER_02 = 11,
    SNIPER_03 = 12,
    SNIPER_04 = 13,
    SNIPER_05 = 14,
    GRENADE_01 = 15,
    GRENADE_02 = 16,
    GRENADE_03 = 17,
    GRENADE_04 = 18,
    GRENADE_05 = 19,

    MOTORCYCLE_01 = 100,
    MOTORCYCLE_02 = 101,

    MOTOR_RIDER_01 = 200,
    MOTOR_RIDER_02 = 201,

    MOTOR_GUNNER_01 = 300,
    MOTOR_GUNNER_02 = 301,

    KIDNAPPER_01 = 400,
    KIDNAPPER_02 = 401,

    SHIELD_01 = 500,
    SHIELD_02 = 501,

    ANIMAL_01 = 600,
    ANIMAL_02 = 601,
    ANIMAL_03 = 602,
    ANIMAL_04 = 603,
    ANIMAL_05 = 604, 
    ANIMAL_06 = 605,
 
    HOSTAGE_01 = 700,
    /// <summary>
    /// The kidnapped hostage shares the hostage block, at 701.
    /// </summary>
    HOSTAGE_KIDNAPPED_01 = 701,

    VIP_01 = 800,
    VIP_02 = 801,

    CIVILIAN_01 = 900,
    CIVILIAN_02 = 901,
}
