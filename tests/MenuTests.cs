/*
 * Drives the player process through GameRun.Play with typed command scripts and checks the printed
 * scene, button and label dumps for the title's menus. Each test builds its script with Then,
 * which puts a fixed route (ToMenu or ToLevelSelect) before its own commands. Tests that check
 * saved state either reuse one data folder across two runs, or build a save with GameRun.Saved
 * before the run. The development flag is passed where the asserts expect handler traces or sound
 * names in the output.
 */
using Xunit;

/// <summary>The menus from the title: main menu, options and its debug page, help, links, level select.</summary>
public class MenuTests
{
	/// <summary>
	/// The title is left with a tap, and one second of waiting comes before any menu click.
	/// </summary>
	static readonly string[] ToMenu = {"tap", "wait 1"};
	/// <summary>
	/// Goes on from the main menu into level select; the second wait comes before any click on its
	/// chapter tabs.
	/// </summary>
	static readonly string[] ToLevelSelect = {"tap", "wait 1", "click PlayGame", "wait 1"};

	/// <summary>
	/// Copies the route and then the test's commands into a new array: ToMenu plus three commands
	/// gives 2 + 3 = 5 entries, route first. The shared static routes are only read, so every test
	/// can reuse them.
	/// </summary>
	static string[] Then(string[] start, params string[] commands)
	{
		var all = new string[start.Length + commands.Length];
		start.CopyTo(all, 0);
		commands.CopyTo(all, start.Length);
		return all;
	}

	/// <summary>
	/// The full main-menu button list is matched with its trailing newline, so an added or
	/// reordered button fails the test; the interstitial call must be the last line before Quit.
	/// </summary>
	[Fact]
	public void TitleLeadsToMainMenuWhoseQuitButtonQuits()
	{
		string output = GameRun.Play(Then(ToMenu, "show", "click QuitGame", "wait 1"));
		Assert.Contains("buttons: PlayGame, Option, Help, QuitGame, Facebook, Mail, GunStrike, Twitter, MoreGame, MoreCash\n", output);
		Assert.EndsWith("AppBrain: showInterstitial\nQuit\n", output);
	}

	/// <summary>
	/// The show between the two backs must still print the main menu, so the first back, 11 frames
	/// after the tap, did not leave it.
	/// </summary>
	[Fact]
	public void BackQuitsOnlyOnceTheMenuHasSettled()
	{
		string output = GameRun.Play("tap", "frames 11", "key back", "show", "wait 0.2", "key back", "wait 1");
		Assert.Contains("scene: MainMenu + MainMenuButton", output);
		Assert.EndsWith("Quit\n", output);
	}

	/// <summary>
	/// Two runs share one data folder: the first changes every option and accepts, and the second
	/// only reopens the pages to read what was kept. Of each pair, the unchosen button carries the
	/// gray tint, so Relative followed by a gray Touch means Relative is set; slider values print
	/// with two decimals, 0.8 as 0.80.
	/// </summary>
	[Fact]
	public void AcceptedOptionsShowInTheNextRun()
	{
		string data = GameRun.NewData();
		string output = GameRun.Play(data, false, Then(ToMenu, "click Option", "click Relative", "slide control_Sensitivity 0.8",
			"click AntiShakeOn", "click Effect", "click Low", "slide effect_Sound 0.3", "slide effect_Music 0.2", "click Accept", "show"));
		Assert.Contains("buttons: PlayGame, Option", output);
		output = GameRun.Play(data, false, Then(ToMenu, "click Option", "show ControlView", "click Effect", "show EffectView"));
		const string gray = " tint RGBA(0.500, 0.500, 0.500, 1.000)\n";
		Assert.Contains("    Relative\n    Touch" + gray, output);
		Assert.Contains("control_Sensitivity value 0.80", output);
		Assert.Contains("    AntiShakeOff" + gray + "    AntiShakeOn\n", output);
		Assert.Contains("control_AntiShake_Label sprite option_font_enhance accuracy", output);
		Assert.Contains("    High" + gray + "    Low\n", output);
		Assert.Contains("effect_Sound value 0.30", output);
		Assert.Contains("effect_Music value 0.20", output);
	}

	// Sounds are named in a development build; at volume 0 none is.
	[Theory]
	[InlineData("click Cancel")]
	[InlineData("click Back")]
	public void LeavingOptionsWithoutAcceptRestoresTheVolume(string leave)
	{
		// The Help click must end the output with its sound line, so leaving restored the volume
		// the slider had set to 0; the missing PlayerPrefs.txt shows that neither Cancel nor Back
		// wrote the options.
		string data = GameRun.NewData();
		string output = GameRun.Play(data, true, Then(ToMenu, "click Option", "click Effect", "slide effect_Sound 0",
			"click Low", leave, "show", "click Help"));
		Assert.Contains("OptionHandler OnButtonEffect()=2\n", output);
		Assert.Contains("buttons: PlayGame", output);
		Assert.EndsWith("sound Button\nMainMenuHandler OnButtonHelp()\nTabHandler OnClick\n", output);
		Assert.DoesNotContain("sound Button\nOptionHandler OnButtonEffect", output);
		Assert.False(System.IO.File.Exists(System.IO.Path.Combine(data, "PlayerPrefs.txt")));
	}

	[Fact]
	public void HelpSwitchesTabsAndGoesBack()
	{
		// The Credits tab adds a Mail button to Help; it opens the third webURL entry, and Back
		// ends on the main menu's full button list.
		string output = GameRun.Play(Then(ToMenu, "click Help", "show", "click Credits", "show", "click Mail", "click Back", "show"));
		Assert.Contains("buttons: Control, Items, Credits, Back\n", output);
		Assert.Contains("buttons: Control, Items, Credits, Mail, Back\n", output);
		Assert.Contains("OpenURL: " + MainMenuHandler.webURL[2], output);
		Assert.EndsWith("buttons: PlayGame, Option, Help, QuitGame, Facebook, Mail, GunStrike, Twitter, MoreGame, MoreCash\n", output);
	}

	[Fact]
	public void LinkButtonsOpenThisBuildsUrls()
	{
		// The four links must open their webURL entries in click order; GunStrike uses index 4,
		// not 3.
		string output = GameRun.Play(Then(ToMenu, "click Facebook", "click Twitter", "click Mail", "click GunStrike"));
		Assert.Contains(string.Format("OpenURL: {0}\nOpenURL: {1}\nOpenURL: {2}\nOpenURL: {3}\n",
			MainMenuHandler.webURL[0], MainMenuHandler.webURL[1], MainMenuHandler.webURL[2], MainMenuHandler.webURL[4]), output);
		Assert.Contains("OpenURL: http://mobile.twitter.com/", output);
	}

	[Fact]
	public void MoreGamesAndMoreCashReachTheOfferWalls()
	{
		// The offer wall's init, show and points calls must print in this order before QuitGame.
		string output = GameRun.Play(Then(ToMenu, "click MoreGame", "click MoreCash", "wait 1.5", "click QuitGame"));
		Assert.Contains("AppBrain: showOfferWall\nTapjoy: init\nTapjoy: showOffers\nTapjoy: getTapPoints\n", output);
		// The wall was shown, so quitting shows no interstitial.
		Assert.DoesNotContain("showInterstitial", output);
	}

	[Fact]
	public void DebugPageOfADevelopmentBuildActs()
	{
		// One development run unlocks every stage, turns undead on, adds cash and coin, accepts,
		// and views chapter 3; then it locks all, deletes the records and views chapter 3 again.
		// The second run reads the same folder without the development flag.
		string data = GameRun.NewData();
		string output = GameRun.Play(data, true, Then(ToMenu, "click Option", "click Unlock AllMap", "click UnDead: False",
			"click Add 100000 Cash", "click Add 100000 Coin", "show", "click Accept", "click PlayGame", "wait 1", "click Level_3", "show",
			"show SubLevel_2_5", "click Back", "wait 1", "click Option", "click Lock AllMap", "click Delete ALL Record", "key back", "key back",
			"click PlayGame", "wait 1", "click Level_3", "show"));
		// Both balances start at 0, so each add prints 0+100000.
		Assert.Contains("cash = 0+100000\nPlayerInfo updatePlayerCoin() coin = 0+100000\n", output);
		// The debug GUI labels follow state: after its click the switch reads UnDead: True.
		Assert.Contains("gui buttons: Debug: False | Unlock AllMap | Lock AllMap | UnDead: True | Reload All Bullets | ", output);
		Assert.Contains("buttons: Store, Back, Play, Level_1", output);
		// Sub-level indexes count from 0 and the label from 1, so SubLevel_2_5 shows 2-6.
		Assert.Contains("SubLevel_2_5\n  levelText: 2-6 ", output);
		Assert.DoesNotContain("lockSprite", output);
		// A locked chapter keeps its six sub-stage buttons but lists Play as disabled.
		const string chapter2Locked = "buttons: Store, Back, Play (disabled), Level_1, Level_2, Level_3, Level_4, Level_5, Level_6, Level_7, Level_8, "
			+ "SubLevel_2_0, SubLevel_2_1, SubLevel_2_2, SubLevel_2_3, SubLevel_2_4, SubLevel_2_5\n";
		Assert.EndsWith(chapter2Locked, output);
		// Accept wrote the unlocked stages, and the deleted records leave a new game.
		Assert.EndsWith(chapter2Locked, GameRun.Play(data, false, Then(ToLevelSelect, "click Level_3", "show")));
	}

	[Fact]
	public void LevelSelectShowsSavedStarsAndLocks()
	{
		// The first value opens a stage and the second gives its stars, so stages 1-1 and 1-2 add
		// up to 3 + 1 = 4 in totalStar.
		string data = GameRun.Saved(() =>
		{
			ConstInstance.CampaignLevelData[1][0] = new[] {1, 3, 900};
			ConstInstance.CampaignLevelData[1][1] = new[] {1, 1, 100};
		});
		string output = GameRun.Play(data, false, Then(ToLevelSelect, "click Level_2", "show", "show SubLevel_1_0", "show SubLevel_1_1",
			"show SubLevel_1_2", "show LevelTabRoot"));
		Assert.Contains("label totalStar: 4\n", output);
		Assert.Contains("label levelText: 1-6 ", output);
		// Three stars show star1 to star3; the one-star stage shows the mask with star1, and the
		// unopened 1-3 shows the mask with the lock.
		Assert.Contains("  star1\n  star2\n  star3\nSubLevel_1_1\n", output);
		Assert.Contains("  maskSprite\n  star1\nSubLevel_1_2\n", output);
		Assert.Contains("  maskSprite\n  lockSprite\nLevelTabRoot\n", output);
		// The clicked Level_2 tab shows a different sprite from Level_3, which also carries the
		// locked overlay.
		Assert.Contains("  Level_2\n    tabSprite sprite level_01f\n  Level_3\n    tabSprite sprite level_02\n    tabLocked sprite level_locked\n", output);
	}

	[Fact]
	public void LockedChapterShowsItsTipAndRefusesPlay()
	{
		// On a new save chapter 3 is closed: Play is disabled and clicking it leaves level select
		// loaded.
		string output = GameRun.Play(Then(ToLevelSelect, "click Level_3", "show levelLockTip", "show", "click Play", "wait 1", "show"));
		Assert.Contains("levelLockTip\n  levelLockText sprite unlock_010\n", output);
		Assert.Contains("buttons: Store, Back, Play (disabled), ", output);
		Assert.Contains("Play is disabled\nscene: GameLevelSelect\n", output);
	}

	[Fact]
	public void LockedStagePlaysTheErrorSoundAndStartsNothing()
	{
		// Both clicks on the unopened stage 1-2 print the handler and the error sound, and no
		// scene is loaded.
		string output = GameRun.Play(GameRun.NewData(), true, Then(ToLevelSelect, "click Level_2", "click SubLevel_1_1", "click SubLevel_1_1", "wait 1", "show"));
		Assert.Contains("SubLevelHandler OnClickItem\nsound Error\nSubLevelHandler OnClickItem\nsound Error\nscene: GameLevelSelect\n", output);
	}

	[Fact]
	public void TrialGateKeepsLaterChaptersClosedWhateverTheSaveSays()
	{
		// The save opens every chapter and every stage in it, yet chapter 4 still shows its lock
		// tip and refuses Play.
		string data = GameRun.Saved(() =>
		{
			for (int c = 0; c < ConstInstance.CampaignLevelData.Length; c++)
			{
				ConstInstance.MainLevelData[0][c] = 1;
				foreach (int[] stage in ConstInstance.CampaignLevelData[c]) stage[0] = 1;
			}
		});
		// A second tap on the focused stage asks for Play without the button.
		string output = GameRun.Play(data, true, Then(ToLevelSelect, "click Level_4", "show levelLockTip", "show", "click Play",
			"click SubLevel_3_0", "wait 1", "show"));
		Assert.Contains("levelLockText sprite unlock_025\n", output);
		Assert.Contains("buttons: Store, Back, Play (disabled), ", output);
		Assert.Contains("Play is disabled\n", output);
		Assert.Contains("LevelTabHandler OnClickPlay\nsound Error\nscene: GameLevelSelect\n", output);
	}

	[Fact]
	public void PlayingAnOpenStageSetsItsIndexesAndLoadsItsScene()
	{
		// Only stage 1-3 is opened (chapter index 1, stage index 2); LoadLevel must print both
		// indexes, and the loaded scene must be getLevelName's for the same pair.
		string data = GameRun.Saved(() => ConstInstance.CampaignLevelData[1][2][0] = 1);
		string output = GameRun.Play(data, true, Then(ToLevelSelect, "click Level_2", "click SubLevel_1_2", "click Play", "wait 1", "show"));
		Assert.Contains("LevelTabHandler LoadLevel() main = 1,sub = 2\n", output);
		Assert.Contains("scene: " + LevelResourceLoader.getLevelName(1, 2) + "\n", output);
	}

	[Fact]
	public void LevelSelectLeadsBackToTheMenuAndToTheShop()
	{
		// Back returns to the main menu with its button scene, and PlayGame then Store reaches the
		// gun shop.
		string output = GameRun.Play(Then(ToLevelSelect, "click Back", "wait 1", "show", "click PlayGame", "wait 1", "click Store", "wait 1", "show"));
		Assert.Contains("scene: MainMenu + MainMenuButton\n", output);
		Assert.Contains("scene: GunShop\n", output);
	}
}
