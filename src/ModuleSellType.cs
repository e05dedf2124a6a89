/// <summary>
/// Weapon module (scope, grip, grenade launcher, magazine) states.
/// </summary>
public class ModuleSellType
{
	/// <summary>
	/// Off and On are the levels a ModelWeapon shows; Buy is the stored state of a bought module,
	/// which is shown as On.
	/// </summary>
	public enum ModuleLvType
	{
		Off = 0,
		On = 1,
		Buy = 2,
	}
}
