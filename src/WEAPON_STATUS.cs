/// <summary>
/// Gun shop item status as GunShopMainInfo reads it from GunShopItem.getItemStatus, so the values
/// are those of ItemStatus: a tried (owned) item can be equipped.
/// </summary>
public enum WEAPON_STATUS
{
	BUY = (int)ItemStatus.Buy,
	TRY = (int)ItemStatus.Own,
	EQUIP = (int)ItemStatus.Equip,
}
