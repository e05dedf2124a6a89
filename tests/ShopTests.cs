/*
 * Checks the gun shop through the player process: each test reaches the shop from the title with
 * ToShop, types shop commands, and matches the printed dumps. Balances come from
 * GameRun.Saved(cash, coin), or start at 0 in a new data folder. Items are named Item_tab_index,
 * and a red tint on a price or balance marks what cannot be paid. Previews are matched by regular
 * expression, since the weapon sits somewhere below the model.
 */
using System.Linq;
using Xunit;

public class ShopTests
{
	// Title, main menu, level select, gun shop: the way a user goes.
	static readonly string[] ToShop = {"tap", "wait 1", "click PlayGame", "wait 1", "click Store", "wait 1"};
	/// <summary>
	/// Follows a printed value shown in red, as moneyText: 800 with this tint for a price above the
	/// cash.
	/// </summary>
	const string Red = " tint RGBA(1.000, 0.000, 0.000, 1.000)";

	/// <summary>
	/// The route comes first, so the test's commands start once the shop has loaded.
	/// </summary>
	static string Shop(string data, params string[] commands)
	{
		return GameRun.Play(data, false, ToShop.Concat(commands).ToArray());
	}

	/// <summary>A pattern for what `show Preview` prints: the 3-D model, and the weapon somewhere in its tree.</summary>
	static string Preview(string model, string weapon)
	{
		// The lazy group skips any four-space-indented lines between the model's clone and the
		// weapon, so the weapon may sit at any depth under it.
		return "Preview\n  " + model + @"\(Clone\)\n(    .*\n)*? +" + weapon + "\n";
	}

	[Fact]
	public void BrowseTabsItemsStatsAndPreview()
	{
		// Tab3's Item_3_1 (BELLA) swaps the preview model but keeps the equipped M4A1; going back
		// to Tab0 and picking the AK47 puts it in that model's hands.
		string output = Shop(GameRun.NewData(), "show", "show Item_0_0", "show Item_0_1", "show Item_0_5", "show Property0", "show Preview",
			"click Tab3", "click Item_3_1", "show", "show Property6", "show Preview", "click Tab0", "click Item_0_1", "show Preview");
		Assert.Contains("scene: GunShop\nlabel value: 40\n", output);
		Assert.Contains("label PropertyName: M4A1\n", output);
		Assert.Contains("Item_0_0\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n  itemSprite sprite m4a1\n", output);
		// With no cash the AK47's 800 shows red; the locked Item_0_5 shows no price at all.
		Assert.Contains("Item_0_1\n  itemBackground sprite board_weapon\n  itemSprite sprite ak47\n  moneyIcon sprite icon_cash_s\n  moneyText: 800" + Red + "\n", output);
		Assert.Contains("Item_0_5\n  itemBackground sprite board_weapon_lock\n  itemSprite sprite m249\nProperty0", output);
		Assert.Contains("Property0\n  propertyName sprite property_damage\n  value: 40\n", output);
		Assert.Matches(Preview("character_09_01_01", "weapon_m4a1"), output);
		Assert.Contains("label PropertyName: BELLA\n", output);
		Assert.Contains("label Price: 1000\n", output);
		Assert.Contains("Property6\n  propertyName\n  value: \n  progressbar_bg\n  progressbar_plus\n  progressbar_base\n  skillIcon sprite shop_skill_1_1\n", output);
		Assert.Matches(Preview("character_09_01_02", "weapon_m4a1"), output);
		Assert.Matches(Preview("character_09_01_02", "weapon_ak47"), output);
	}

	[Fact]
	public void BuyWithCoinLeavesTheCashAlone()
	{
		// Tab2's Item_2_1 is paid in coin: 50 becomes 30, so it costs 20, and cash stays 0.
		string output = Shop(GameRun.Saved(0, 50), "click Tab2", "click Item_2_1", "click Buy", "show", "show Item_2_1");
		Assert.Contains("label cashText: 0\nlabel coinText: 30\n", output);
		Assert.Contains("Item_2_1\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n", output);
	}

	[Fact]
	public void BuyWithCashOwnsEquipsAndGivesAmmo()
	{
		// The AK47's 800 takes cash from 2000 to 1200, the equipped icon moves off the M4A1, and
		// the ammo shown becomes the new gun's 150/300.
		string output = Shop(GameRun.Saved(2000, 50), "click Item_0_1", "click Buy", "show", "show Item_0_0", "show Item_0_1", "show Preview");
		Assert.Contains("label cashText: 1200\nlabel coinText: 50\nlabel AmmoText: 150/300\n", output);
		Assert.Contains("Item_0_0\n  itemBackground sprite board_weapon_own\n  itemSprite sprite m4a1\n", output);
		Assert.Contains("Item_0_1\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n  itemSprite sprite ak47\n", output);
		Assert.Matches(Preview("character_09_01_01", "weapon_ak47"), output);
	}

	[Fact]
	public void BuyRefusedWhenTheBalanceCannotPay()
	{
		// Item_0_3 costs 1200 against 1000 cash, so its price is red, Buy is disabled, and the
		// click changes neither balance nor ownership.
		string output = Shop(GameRun.Saved(1000, 0), "click Item_0_3", "show Price", "click Buy", "show", "show Item_0_3");
		Assert.Contains("Price: 1200" + Red + "\nBuy is disabled\n", output);
		Assert.Contains("Buy (disabled)", output);
		Assert.Contains("label cashText: 1000\n", output);
		Assert.Contains("Item_0_3\n  itemBackground sprite board_weapon\n", output);
	}

	// The refusal's error sound has no clip to play here; what shows is that nothing changes.
	[Fact]
	public void LockedItemIsRefused()
	{
		// Clicking the locked item leaves the M4A1 in both the name label and the preview.
		string output = Shop(GameRun.Saved(5000, 100), "click Item_0_5", "show", "show Preview");
		Assert.Contains("label PropertyName: M4A1\n", output);
		Assert.Matches(Preview("character_09_01_01", "weapon_m4a1"), output);
	}

	[Fact]
	public void EquipAnotherOwnedItem()
	{
		// With the M4A1 already owned, Buy becomes an equip button and Try is disabled; equipping
		// it charges nothing, so cash stays at 1200.
		string output = Shop(GameRun.Saved(2000, 0), "click Item_0_1", "click Buy", "click Item_0_0", "show Buy", "click Try", "click Buy",
			"show", "show Item_0_0", "show Item_0_1");
		Assert.Contains("Buy\n  BuySprite sprite shop button_equip\nTry is disabled\n", output);
		Assert.Contains("label cashText: 1200\n", output);
		Assert.Contains("Item_0_0\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n", output);
		Assert.Contains("Item_0_1\n  itemBackground sprite board_weapon_own\n  itemSprite sprite ak47\n", output);
	}

	[Fact]
	public void RefillAmmoThenAFullClipIsRefused()
	{
		// One refill for 300 takes ammo from 150/300 to 300/300 and cash from 2000 to 1700; at
		// full the cost is 0 and BuyAmmo is disabled.
		string output = Shop(GameRun.Saved(2000, 0), "show Ammo", "click BuyAmmo", "show Ammo", "click BuyAmmo", "show");
		Assert.Contains("Ammo\n  AmmoSprite sprite ammo_rifle\n  AmmoText: 150/300\n  BuyAmmo\n  AmmoCost: 300\n", output);
		Assert.Contains("Ammo\n  AmmoSprite sprite ammo_rifle\n  AmmoText: 300/300\n  BuyAmmo (disabled)\n  AmmoCost: 0\nBuyAmmo is disabled\n", output);
		Assert.Contains("label cashText: 1700\n", output);
	}

	[Fact]
	public void RefillWithShortCashAndAddCashDoNothing()
	{
		// With 0 cash the refill cost and the balance both show red, and neither click changes
		// them.
		string output = Shop(GameRun.NewData(), "click BuyAmmo", "click AddCash", "show Ammo", "show cashText");
		Assert.Contains("  AmmoText: 150/300\n  BuyAmmo\n  AmmoCost: 300" + Red + "\ncashText: 0" + Red + "\n", output);
	}

	[Fact]
	public void LeavingOrClosingTheGameSavesAndANewRunShowsTheSame()
	{
		// The MP5 is bought before leaving for level select, Bella after coming back, and then the game is closed.
		string data = GameRun.Saved(2000, 50);
		Assert.Contains("scene: GameLevelSelect\n", Shop(data, "click Item_0_2", "click Buy", "click Back", "wait 2", "show",
			"click Store", "wait 1", "click Tab3", "click Item_3_1", "click Buy"));
		string output = Shop(data, "show", "show Item_0_2", "click Tab3", "show Item_3_1", "show Preview");
		// Cash went from 2000 to 500, so the two cash prices add up to 1500, and coin stayed 50;
		// the ammo shown is the MP5's, the equipped gun.
		Assert.Contains("label cashText: 500\nlabel coinText: 50\nlabel AmmoText: 180/360\n", output);
		Assert.Contains("Item_0_2\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n", output);
		Assert.Contains("Item_3_1\n  itemBackground sprite board_weapon_own\n  statusIcon sprite icon_equipped\n", output);
		// The preview pairs Bella's model with the MP5, so both choices were saved.
		Assert.Matches(Preview("character_09_01_02", "weapon_mp5_navy"), output);
	}
}
