/// <summary>
/// Names an item's shop state: Buy 0, Own 1, Equip 2, Lock 3.
/// </summary>
public enum ItemStatus
{   
    Buy = 0,
    Own = 1,
    Equip,
    Lock,
};
