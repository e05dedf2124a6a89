/// <summary>
/// Indexes shop button sprites, BUY at 0 through SELECT at 4.
/// </summary>
public enum ButtonSprite
{
	BUY = 0,
	TRY,
	EQUIP,
	UPGRADE,
	SELECT,
};
