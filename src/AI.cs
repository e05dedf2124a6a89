/// <summary>
/// Names the roles a non-player actor can take, from enemy to civilian.
/// </summary>
public enum AI
{
    ENEMY,
    MOTORCYCLE,
    MOTOR_RIDER,
    MOTOR_GUNNER,
    KIDNAPPER,
    HOSTAGE_KIDNAPPED,
    SHIELD,
    HOSTAGE,
    VIP,
    ANIMAL,
    CIVILIAN,
};
