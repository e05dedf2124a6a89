/// <summary>
/// Names droppable pickups; Max is 9, and Null sits at -1, outside 0 to 8.
/// </summary>
public enum DropItem
{
    Medic,
    Ammo,
    Grenade,
    Scope,
    SlowMotion,
    Helmet,
    WalkieTalkie,
    Beverages,
    Cash,
    Max,
    Null = -1,
}
