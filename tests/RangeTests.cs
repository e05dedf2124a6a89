using System;
using System.Globalization;
using System.Linq;
using Xunit;

/// <summary>The shooting range: entered from level select and from the gun shop's Try, its waves of
/// targets, the weapon-select panel, and pause, options and exit.</summary>
public class RangeTests
{
	static readonly string[] ToLevelSelect = {"tap", "wait 1", "click PlayGame", "wait 1"};
	static readonly string[] ToRange = {"click Level_1", "click SubLevel_0_0", "click Play", "wait 1"};
	// The MP5 (30 rounds, 360 in reserve) tried from the shop.
	static readonly string[] TryMp5 = {"click Store", "wait 1", "click Item_0_2", "click Try", "wait 1"};
	const float Body = -10f, Chest = 5.5f, Head = 24f;

	static string Play(params string[][] parts) { return GameRun.Play(parts.SelectMany(p => p).ToArray()); }

	static string[] Run(params string[] commands) { return commands; }

	static string Last(string output) { return output.Substring(output.LastIndexOf("scene:")); }

	/// <summary>One shot at stand 0-9 (left to right on an arc 15 units away), dy pixels above the boards' middle.</summary>
	static string[] Shoot(int stand, float dy)
	{
		double x = 400 + 415.69 * Math.Tan((8 * stand - 36) * Math.PI / 180);
		// A touch at (x, y) of the touch panel puts the crosshair at ((x-10)*2.1, (y-10)*2.1).
		string tap = string.Format(CultureInfo.InvariantCulture, "tap {0:0.###} {1:0.###}", x / 2.1 + 10, (240 + dy) / 2.1 + 10);
		return new[] {tap, "press WeaponFire", "release WeaponFire", "wait 0.3"};
	}

	[Fact]
	public void LevelSelectsTutorialOpensTheRangeWithTheEquippedGuns()
	{
		string output = Play(ToLevelSelect, ToRange, Run("show"));
		Assert.Contains("scene: Stage_Range_Static_001\nlabel Enemies: En:4\nlabel Wave: W:1\nlabel TotalEnemies: 015\n", output);
		Assert.Contains("label Ammo0: 30/300\nlabel Ammo1: 7/99\n", output);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, WeaponSelect, Pause\n", output);
	}

	[Fact]
	public void TheShopsTryOpensTheRangeWithTheTriedGun()
	{
		// Level select left on chapter 1 before the shop: the range still reads its own row.
		string output = Play(ToLevelSelect, Run("click Level_2"), TryMp5, Run("show", "show character_09_01_01(Clone)"));
		Assert.Contains("scene: Stage_Range_Static_001\nlabel Enemies: En:4\n", output);
		Assert.Contains("label Ammo0: 30/360\n", output);
		Assert.Contains("  RightHand\n    weapon_mp5_navy\n", output);
	}

	[Fact]
	public void TargetsFallToHitsTimesTheirZoneAndTheNextWaveComes()
	{
		// Wave 1 stands on stands 1 and 2 (100 hp) and 4 and 5 (150 hp); a body hit takes about 49.
		string output = Play(ToLevelSelect, ToRange, Run("wait 3"), Shoot(1, Body), Shoot(1, Body), Run("show"), Shoot(2, Head), Run("show"),
			Shoot(1, Body), Shoot(4, Chest), Shoot(4, Chest), Shoot(5, Chest), Shoot(5, Chest), Run("show"));
		string[] screens = output.Split("scene: ");
		Assert.Contains("label Enemies: En:4\nlabel Wave: W:1\nlabel TotalEnemies: 015\n", screens[1]);
		Assert.Contains("label Shots: TS:2\n", screens[1]);
		// One head hit (x3) fells what two body hits (x1) did not.
		Assert.Contains("label Enemies: En:3\nlabel Wave: W:1\nlabel TotalEnemies: 014\n", screens[2]);
		Assert.Contains("label Enemies: En:5\nlabel Wave: W:2\nlabel TotalEnemies: 011\n", screens[3]);
		// Two waves left standing fill nine of the ten stands; one felled just before the third holds its stand as it falls.
		output = Play(ToLevelSelect, ToRange, Run("wait 37.5"), Shoot(1, Head), Run("wait 4", "show"));
		Assert.Contains("label Enemies: En:14\nlabel Wave: W:3\n", Last(output));
	}

	[Fact]
	public void TheWeaponPanelSwapsThePrimaryOnADoubleTapAndTheSecondaryOnBack()
	{
		string output = Play(ToLevelSelect, ToRange, Run("press WeaponSelect", "release WeaponSelect", "show WeaponTabs",
			"click Item_0_2", "click Item_0_2", "wait 0.5", "show", "show character_09_01_01(Clone)",
			"press WeaponSelect", "release WeaponSelect", "click Tab1", "click Item_1_1", "click Back", "wait 0.5", "show", "show character_09_01_01(Clone)"));
		Assert.Contains("WeaponTabs\n  Tab0 sprite tab_primary_on\n  Tab1 sprite tab_secondary\n", output);
		string[] screens = output.Split("scene: ");
		Assert.Contains("label Ammo0: 30/360\nlabel Ammo1: 7/99\n", screens[1]);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, WeaponSelect, Pause\n", screens[1]);
		Assert.Contains("  RightHand\n    weapon_mp5_navy\n", screens[1]);
		Assert.Contains("label Ammo0: 30/360\nlabel Ammo1: 15/99\n", screens[2]);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponB, WeaponC, WeaponSelect, Pause\n", screens[2]);
		Assert.Contains("  RightHand\n    weapon_m92f\n", screens[2]);
	}

	[Fact]
	public void PauseStopsTheWavesOptionsComeBackAndExitGoesWhereTheRangeWasOpened()
	{
		string output = Play(ToLevelSelect, ToRange, Run("click Pause", "wait 25", "show", "click Option", "show", "click Back", "click Resume",
			"wait 25", "show", "click Pause", "click Exit", "wait 2", "show"));
		string[] screens = output.Split("scene: ");
		Assert.Contains("label Wave: W:1\n", screens[1]);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, WeaponSelect, Resume, Option, Exit, Pause\n", screens[1]);
		Assert.Contains("buttons: Control, Effect, Profile, Relative, Touch, AntiShakeOff, AntiShakeOn, Accept, Cancel, Back\n", screens[2]);
		// 20 s without a clear brings the next wave; the first one's targets stay.
		Assert.Contains("label Enemies: En:9\nlabel Wave: W:2\n", screens[3]);
		Assert.StartsWith("GameLevelSelect\n", screens[4]);
		// From the shop, even after the weapon panel was opened, exit returns to the shop.
		output = Play(ToLevelSelect, TryMp5, Run("press WeaponSelect", "release WeaponSelect", "click Back", "click Pause", "click Exit", "wait 2", "show"));
		Assert.StartsWith("scene: GunShop\n", Last(output));
		Assert.Contains("label PropertyName: MP5\n", Last(output));
	}
}
