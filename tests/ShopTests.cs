using System;
using System.IO;
using System.Linq;
using Xunit;

public class ShopTests
{
	// Title, main menu, level select, gun shop: the way a user goes.
	static readonly string[] Route = {"tap", "wait 1", "click Play", "wait 1", "click Store", "wait 1"};

	/// <summary>Each screen that `show` printed, in order.</summary>
	static string[] Shop(string data, params string[] commands)
	{
		return GameRun.Play(data, false, Route.Concat(commands).ToArray()).Split("scene: ");
	}

	/// <summary>A data folder whose save holds this cash and coin, as earlier missions would leave it.</summary>
	static string Saved(int cash, int coin)
	{
		string data = GameRun.NewData();
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "PlayerInfo\t" + cash + "," + coin + ",3,0,0,0,0\n");
		return data;
	}

	[Fact]
	public void BrowseTabsItemsStatsAndPreview()
	{
		string[] s = Shop(GameRun.NewData(), "show", "click Tab3", "click Item_3_1", "show", "click Tab0", "click Item_0_1", "show");
		Assert.Contains("GunShop\n", s[1]);
		Assert.Contains("label PropertyName: M4A1", s[1]);
		Assert.Contains("sprite Property0/propertyName: property_damage\n", s[1]);
		Assert.Contains("label Property0/value: 40\n", s[1]);
		Assert.Contains("sprite Item_0_0/itemBackground: board_weapon_own", s[1]);
		Assert.Contains("sprite Item_0_0/statusIcon: icon_equipped", s[1]);
		Assert.Contains("label Item_0_1/moneyText: 800 (red)", s[1]);
		Assert.Contains("sprite Item_0_1/moneyIcon: icon_cash_s", s[1]);
		Assert.Contains("sprite Item_0_4/itemBackground: board_weapon_lock", s[1]);
		Assert.DoesNotContain("Item_0_4/moneyText", s[1]);
		Assert.Contains("model character_09_01_01(Clone): weapon_m4a1", s[1]);
		Assert.Contains("label PropertyName: BELLA", s[2]);
		Assert.Contains("label Property0/value: 100\n", s[2]);
		Assert.Contains("sprite Property6/skillIcon: shop_skill_1_1", s[2]);
		Assert.Contains("model character_09_01_02(Clone): weapon_m4a1", s[2]);
		Assert.Contains("label PropertyName: AK47", s[3]);
		Assert.Contains("model character_09_01_02(Clone): weapon_ak47", s[3]);
	}

	[Fact]
	public void BuyWithCashOwnsEquipsAndGivesAmmo()
	{
		string[] s = Shop(Saved(2000, 50), "click Item_0_1", "click Buy", "show");
		Assert.Contains("label cashText: 1200", s[1]);
		Assert.Contains("label coinText: 50", s[1]);
		Assert.Contains("sprite Item_0_1/itemBackground: board_weapon_own", s[1]);
		Assert.Contains("sprite Item_0_1/statusIcon: icon_equipped", s[1]);
		Assert.DoesNotContain("Item_0_0/statusIcon", s[1]);
		Assert.Contains("label AmmoText: 150/300", s[1]);
		Assert.Contains("model character_09_01_01(Clone): weapon_ak47", s[1]);
	}

	[Fact]
	public void BuyRefusedWhenTheBalanceCannotPay()
	{
		string[] s = Shop(Saved(1000, 0), "click Item_0_3", "show", "click Buy", "show");
		Assert.Contains("label Price: 1200 (red)", s[1]);
		Assert.Contains("Buy (disabled)", s[1]);
		Assert.Contains("Buy is disabled", s[1]);
		Assert.Contains("label cashText: 1000", s[2]);
		Assert.Contains("sprite Item_0_3/itemBackground: board_weapon\n", s[2]);
	}

	[Fact]
	public void LockedItemIsRefused()
	{
		string[] s = Shop(Saved(5000, 100), "click Item_0_4", "show");
		Assert.Contains("label PropertyName: M4A1", s[1]);
		Assert.Contains("model character_09_01_01(Clone): weapon_m4a1", s[1]);
	}

	[Fact]
	public void EquipAnotherOwnedItem()
	{
		string[] s = Shop(Saved(2000, 0), "click Item_0_1", "click Buy", "click Item_0_0", "show", "click Buy", "show");
		Assert.Contains("sprite BuySprite: shop button_equip", s[1]);
		Assert.Contains("Try (disabled)", s[1]);
		Assert.Contains("sprite Item_0_0/statusIcon: icon_equipped", s[2]);
		Assert.DoesNotContain("Item_0_1/statusIcon", s[2]);
		Assert.Contains("label cashText: 1200", s[2]);
		Assert.Contains("model character_09_01_01(Clone): weapon_m4a1", s[2]);
	}

	[Fact]
	public void RefillAmmoThenAFullClipIsRefused()
	{
		string[] s = Shop(Saved(2000, 0), "show", "click BuyAmmo", "show", "click BuyAmmo", "show");
		Assert.Contains("label AmmoCost: 300\n", s[1]);
		Assert.Contains("label cashText: 1700", s[2]);
		Assert.Contains("label AmmoText: 300/300", s[2]);
		Assert.Contains("BuyAmmo (disabled)", s[2]);
		Assert.Contains("BuyAmmo is disabled", s[2]);
		Assert.Contains("label cashText: 1700", s[3]);
	}

	[Fact]
	public void RefillWithShortCashAndAddCashDoNothing()
	{
		string[] s = Shop(GameRun.NewData(), "click BuyAmmo", "click AddCash", "show");
		Assert.Contains("label cashText: 0 (red)", s[1]);
		Assert.Contains("label AmmoText: 150/300", s[1]);
		Assert.Contains("label AmmoCost: 300 (red)", s[1]);
	}

	[Fact]
	public void LeavingSavesAndANewRunShowsTheSame()
	{
		string data = Saved(2000, 50);
		string[] s = Shop(data, "click Item_0_2", "click Buy", "click Tab3", "click Item_3_1", "click Buy", "click Back", "wait 2", "show");
		Assert.StartsWith("GameLevelSelect", s[^1]);
		s = Shop(data, "show", "click Tab3", "show");
		Assert.Contains("label cashText: 500", s[1]);
		Assert.Contains("label coinText: 50", s[1]);
		Assert.Contains("sprite Item_0_2/statusIcon: icon_equipped", s[1]);
		Assert.Contains("label AmmoText: 180/360", s[1]);
		Assert.Contains("sprite Item_3_1/statusIcon: icon_equipped", s[2]);
		Assert.Contains("model character_09_01_02(Clone): weapon_mp5_navy", s[2]);
	}

	[Fact]
	public void TryLoadsTheRange()
	{
		string[] s = Shop(GameRun.NewData(), "click Tab1", "click Item_1_2", "click Try", "wait 2", "show");
		Assert.StartsWith("Stage_Range_Static_001", s[^1]);
	}
}
