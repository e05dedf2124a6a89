/// <summary>
/// Indexes description sprites; FLASHBANG, at 0, is the only entry.
/// </summary>
public enum DescriptSprite
{
	FLASHBANG = 0,
};
