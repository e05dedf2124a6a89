/*
 * Classifies enemy behaviour; values jump by hundreds to separate forward, up, zombie and other
 * families.
 */
using System;

[Serializable]
public enum EnemyKind
{
    FORWARD_All_DISTANCE,
    FORWARD_SHORT_MIDDLE,
    FORWARD_MIDDLE_LONG,
    FORWARD_GRENADE,
    FORWARD_RPG7,
    FORWARD_All_DISTANCE_KNEEL,
    FORWARD_SHORT_MIDDLE_KNEEL,
    FORWARD_MIDDLE_LONG_KNEEL,
    /// <summary>
    /// UP kinds at 100 to 104 mirror FORWARD kinds 0 to 4, with no kneeling variants.
    /// </summary>
    UP_All_DISTANCE = 100,
    UP_SHORT_MIDDLE = 101,
    UP_MIDDLE_LONG = 102,
    UP_GRENADE = 103,
    UP_RPG7 = 104,
    ZOMBIE = 200,
    HOSTAGE = 300,
    ANIMAL_RUN = 400,
    ANIMAL_FLY = 401,
    FLY = 500,
    BOSS = 600,
    BOMB_BOSS = 700,
};
