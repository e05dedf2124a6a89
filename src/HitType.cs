/// <summary>
/// Names surface types a hit can strike, with GENERIC as last entry.
/// </summary>
public enum HitType  
{
    CONCRETE,
    WOOD,
    METAL,
    OLD_METAL,
    GLASS,
    GENERIC,
}
