/// <summary>
/// Indexes the stat sprites, from DAMAGE at 0 to SKILL at 7.
/// </summary>
public enum AttributeSprite
{
	DAMAGE = 0,
	ACCURACY,
	FIRERATE,
	CLIP,
	RELOAD,
	STABLE,
	HP,
	SKILL,
};
