/*
 * Names gun shop layouts, from CHARACTER at 0 to FLASHBANG at 4.
 */
using UnityEngine;

public enum GunShopLayout
{
	CHARACTER,
	NORMAL_WEAPON,
	M32, 
	GRENADE,
	FLASHBANG,
};
