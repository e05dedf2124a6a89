/*
 * Plays stage 1-1 in the player process from level select and checks HUD labels, result screens
 * and the saved PlayerPrefs.txt, then calls WeaponsManager.HitGameObject in the test process to
 * check the damage rule on its own. Play joins command parts into one script on a given or new
 * data folder. Tests with several screens split the output on "scene: " and count back from the
 * end, so the last show is the last element.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A campaign stage from level select (stage 1-1) to the results, and the rules it rests on.</summary>
public class StageTests
{
	/// <summary>
	/// Level_2 with SubLevel_1_0 is stage 1-1; the route stops at the briefing, so each test adds
	/// the tap that starts the waves.
	/// </summary>
	static readonly string[] ToStage = {"tap", "wait 1", "click PlayGame", "wait 1", "click Level_2", "click SubLevel_1_0", "click Play", "wait 1"};
	// In touch control a touch at (x, y) of the touch panel puts the crosshair at ((x-10)*2.1, (y-10)*2.1).
	const string AimHead = "tap 200.476 133.81", AimSky = "tap 57.62 200.48";
	/// <summary>
	/// One press and release fires a single shot, with 0.2 s before the next command.
	/// </summary>
	static readonly string[] Fire = {"press WeaponFire", "release WeaponFire", "wait 0.2"};

	/// <summary>
	/// Without a folder each run gets a new one, so it starts from a new game.
	/// </summary>
	static string Play(params string[][] parts) { return Play(GameRun.NewData(), parts); }

	static string Play(string data, params string[][] parts)
	{
		var all = new System.Collections.Generic.List<string>();
		foreach (string[] part in parts) all.AddRange(part);
		return GameRun.Play(data, false, all.ToArray());
	}

	static string[] Run(params string[] commands) { return commands; }

	[Fact]
	public void StageStartsWithTheBriefingAndATapStartsTheWaves()
	{
		string output = GameRun.Play(GameRun.NewData(), true, ToStage.Concat(Run("show", "tap", "wait 2", "show")).ToArray());
		// The start banner finds the dummies and the digits that it puts the stage's numbers on.
		Assert.DoesNotContain("SetLevel()", output);
		Assert.Contains("scene: Stage_Dust_Static_001\nlabel MissionStage: [FFCC00]關卡 1-1[-]\nlabel MissionMode: [FFCC00]沙漠-戰役[-]\n"
			+ "label MissionGoal: [FFCC00]成功條件：[-]消滅2波所有敵人\n[FFCC00]失敗條件：[-]你陣亡了\nlabel MissionTip: ", output);
		// The text after the last scene marker is the play screen, which must hold no Mission
		// label once the briefing is gone.
		string play = output.Substring(output.LastIndexOf("scene:"));
		Assert.DoesNotContain("Mission", play);
		Assert.Contains("label HP: 100\nlabel Enemies: En:2\nlabel Wave: W:1\nlabel TotalEnemies: 005\n", play);
		Assert.Contains("label Ammo0: 30/120\n", play);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, Pause\n", play);
	}

	[Fact]
	public void BodyShotsKillInTwoAndAMissCountsOnlyAShot()
	{
		// Two body shots on the same rifleman, then one aimed at the sky; each is followed by a
		// show, and Exit leads to the results.
		string output = Play(ToStage, Run("tap", "wait 3"), Fire, Run("show"), Fire, Run("show", AimSky), Fire,
			Run("show", "click Pause", "click Exit", "wait 8", "show"));
		string[] screens = output.Split("scene: ");
		// The first shot leaves the rifleman standing; the second kills him.
		Assert.Contains("En:2\nlabel Wave: W:1\nlabel TotalEnemies: 005\nlabel Hits: TH:1\nlabel Shots: TS:1\nlabel HitRate: HR:100%", screens[screens.Length - 4]);
		Assert.Contains("En:1\nlabel Wave: W:1\nlabel TotalEnemies: 004\nlabel Hits: TH:2\nlabel Shots: TS:2\n", screens[screens.Length - 3]);
		// The miss adds a shot but no hit: 2 of 3 rounds to 67%, and three rounds leave 27 of the
		// 30 in the magazine.
		Assert.Contains("En:1\nlabel Wave: W:1\nlabel TotalEnemies: 004\nlabel Hits: TH:2\nlabel Shots: TS:3\nlabel HitRate: HR:67%", screens[screens.Length - 2]);
		Assert.Contains("label Ammo0: 27/120\n", screens[screens.Length - 2]);
		Assert.Contains("label KillScore: 100\n", screens[screens.Length - 1]);
		Assert.Contains("label PickedMoney: 10\nlabel Kills: 1\nlabel Accuracy: 67%\nlabel Bullets: 3\n", screens[screens.Length - 1]);
	}

	[Fact]
	public void AHeadShotKillsAtOnceAndCountsAsHeadShot()
	{
		// The first shot, at the head, takes the wave from 2 enemies to 1 and the total from 5 to
		// 4.
		string output = Play(ToStage, Run("tap", "wait 3", AimHead), Fire, Run("show"));
		Assert.Contains("label Enemies: En:1\nlabel Wave: W:1\nlabel TotalEnemies: 004\nlabel Hits: TH:1\nlabel Shots: TS:1\n", output);
		Assert.Contains("label HeadShots: HS:1\n", output);
	}

	[Fact]
	public void TheNextWaveComesOnceTheLastIsGone()
	{
		// Four seconds of fire clear wave 1's two riflemen; wave 2's three only show after the 5 s
		// wait, with the total still 3.
		string output = Play(ToStage, Run("tap", "wait 2", "press WeaponFire", "wait 4", "release WeaponFire", "show", "wait 5", "show"));
		string[] screens = output.Split("scene: ");
		Assert.Contains("label Enemies: En:0\nlabel Wave: W:1\nlabel TotalEnemies: 003\n", screens[screens.Length - 2]);
		Assert.Contains("label Enemies: En:3\nlabel Wave: W:2\nlabel TotalEnemies: 003\n", screens[screens.Length - 1]);
	}

	[Fact]
	public void ClearingTheLastWaveScoresPaysSavesAndOpensTheNextStage()
	{
		string data = GameRun.NewData();
		// Sixteen seconds of fire clear both waves; the results are read, then level select must
		// show stage 1-2 open.
		string output = Play(data, ToStage, Run("tap", "wait 2", "press WeaponFire", "wait 16", "release WeaponFire", "wait 8", "show", "show Result",
			"click LevelSelect", "wait 1", "show SubLevel_1_1"));
		// Score: kills 460, accuracy 18% x 10, 60 bullets x -1, no damage; 580 is one star, paid 100 with the 46 picked up.
		Assert.Contains("label KillScore: 460\nlabel HitScore: 180\nlabel BulletScore: -60\nlabel LifeScore: 0\nlabel CasualtyScore: 0\n"
			+ "label BestScore: 580\nlabel TotalScore: 580\nlabel PickedMoney: 46\nlabel Kills: 5\n", output);
		// 146 is the 100 star pay plus the 46 picked up, and the saved PlayerInfo line starts with
		// it.
		Assert.Contains("label Money: 146\n", output);
		Assert.Contains("label StarMoney: 100\n", output);
		Assert.Contains("  Star1 sprite result_star_light\n", output);
		Assert.DoesNotContain("Star2", output);
		// Only the text after the last SubLevel_1_1, the final show, is searched.
		Assert.DoesNotContain("lockSprite", output.Substring(output.LastIndexOf("SubLevel_1_1")));
		string save = File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
		Assert.Contains("PlayerInfo\t146,", save);
		// A second run on the same folder reads the single star back into level select's total.
		Assert.Contains("label totalStar: 1\n", Play(data, Run("tap", "wait 1", "click PlayGame", "wait 1", "show")));
	}

	[Fact]
	public void DyingUnderEnemyFireFailsWithNoStarsButPaysTheKills()
	{
		string data = GameRun.NewData();
		// Two body shots kill one rifleman, then 160 s in enemy fire kill the player; only the
		// kill's 10 is paid, there is no star money, and Next stays disabled.
		string output = Play(data, ToStage, Run("tap", "wait 3"), Fire, Fire, Run("wait 160", "show", "show Result", "click Next"));
		Assert.Contains("label Money: 10\n", output);
		Assert.Contains("label PickedMoney: 10\nlabel Kills: 1\n", output);
		Assert.Contains("label StarMoney: 0\n", output);
		Assert.Contains("label Hurt: 10", output);
		Assert.DoesNotContain("Star1", output);
		Assert.Contains("Next is disabled", output);
		Assert.Contains("PlayerInfo\t10,", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
	}

	[Fact]
	public void PauseStopsTheStageResumeGoesOnAndExitFails()
	{
		// Twenty seconds paused leave HP at 100 with both enemies up, while 20 s after Resume HP
		// has changed; Exit then shows a failed result with no kills.
		string output = Play(ToStage, Run("tap", "wait 2", "click Pause", "show", "wait 20", "show", "click Resume", "wait 20", "show",
			"click Pause", "click Exit", "wait 8", "show"));
		string[] screens = output.Split("scene: ");
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, Pause, Resume, Option, Exit\n", screens[screens.Length - 4]);
		Assert.Contains("label HP: 100\nlabel Enemies: En:2\n", screens[screens.Length - 3]);
		Assert.DoesNotContain("label HP: 100\n", screens[screens.Length - 2]);
		Assert.Contains("label Kills: 0\n", screens[screens.Length - 1]);
		Assert.Contains("label StarMoney: 0\n", screens[screens.Length - 1]);
		Assert.Contains("buttons: Retry, Next (disabled), LevelSelect, Store, BuyAmmo\n", screens[screens.Length - 1]);
	}

	[Fact]
	public void ResultsLeadToRetryNextLevelSelectGunShopAndTheAmmoStore()
	{
		// The same clearing burst ends each run at the results, from where one button is tried per
		// run.
		string[] clear = {"tap", "wait 2", "press WeaponFire", "wait 16", "release WeaponFire", "wait 8"};
		string data = GameRun.NewData();
		string store = Play(data, ToStage, clear, Run("click BuyAmmo", "frames 2", "show", "click Buy1", "click Buy2", "show", "click Back", "show"));
		// With 146 cash the rifle's 180 refill cannot be paid, but the grenades' 100 can, leaving
		// 146 - 100 = 46.
		Assert.Contains("label Cash: 146\nlabel AmmoCount1: 210/300\nlabel Price1: 180\nlabel AmmoCount2: 3/5\nlabel Price2: 100\n", store);
		// The rifle's refill costs more than the cash, so only the grenades are bought.
		Assert.Contains("label Cash: 46\nlabel AmmoCount1: 210/300\nlabel Price1: 180\nlabel AmmoCount2: 5/5\nlabel Price2: 0\n", store);
		Assert.Contains("buttons: Retry, Next, LevelSelect, Store, BuyAmmo\n", store.Substring(store.LastIndexOf("scene:")));
		Assert.Contains("PlayerInfo\t46,", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
		Assert.EndsWith("scene: Stage_Dust_Static_001\nlabel MissionStage: [FFCC00]關卡 1-1[-]\n",
			Cut(Play(ToStage, clear, Run("click Retry", "frames 2", "show"))));
		Assert.EndsWith("scene: Stage_Jungle_Static_001\nlabel MissionStage: [FFCC00]關卡 1-2[-]\n",
			Cut(Play(ToStage, clear, Run("click Next", "wait 1", "show"))));
		Assert.Contains("scene: GameLevelSelect\n", Play(ToStage, clear, Run("click LevelSelect", "wait 1", "show")));
		Assert.Contains("scene: GunShop\n", Play(ToStage, clear, Run("click Store", "wait 1", "show")));
	}

	/// <summary>
	/// Cuts at the first MissionMode label; no show runs before Retry or Next, so that label is the
	/// last show's, and only the text before it is compared.
	/// </summary>
	static string Cut(string output) { return output.Substring(0, output.IndexOf("label MissionMode")); }

	/// <summary>A target like the stage's enemies, on the Enemy layer, with hp; body or head collider hit at distance.</summary>
	static float Hit(float hp, float distance, string part)
	{
		// Each call resets the engine host first, as several Hit calls follow each other in one
		// test process.
		EngineHost.Reset();
		// The Enemy layer and Tag_Blood make the target like the stage's enemies.
		var enemy = new GameObject("Enemy") { layer = LayerMask.NameToLayer("Enemy"), tag = "Tag_Blood" };
		enemy.AddComponent<ModelHP>().hp = hp;
		// The collider is a child on the same layer, named after the body part, so the part name
		// reaches HitGameObject through the hit.
		var collider = new GameObject(part) { layer = enemy.layer }.AddComponent<SphereCollider>();
		collider.transform.parent = enemy.transform;
		var weapons = new GameObject("Weapons").AddComponent<WeaponsManager>();
		var hit = new RaycastHit { collider = collider, distance = distance, point = Vector3.zero, normal = -Vector3.forward };
		// The M4A1's row: damage 40, power 100, power lost 60 a unit beyond 15.
		weapons.HitGameObject(hit, 40, 100f, 60f, 1f, 2f, 0f);
		// Returns the hp taken: the starting hp less what ModelHP holds after the hit.
		return hp - enemy.GetComponent<ModelHP>().hp;
	}

	[Fact]
	public void DamageFallsOffWithDistanceAndRemainingHpDownToTen()
	{
		// Power left = 100 - hp - 60 x (distance - 15); damage = 40 x left / 100, at least 10.
		Assert.Equal(60f, Hit(100, 12.5f, "Bip001 Spine1"), 3);
		// At 13.1 units, 60 x 1.9 = 114 left gives 45.6.
		Assert.Equal(45.6f, Hit(100, 13.1f, "Bip001 Spine1"), 3);
		// With 130 hp, 100 - 130 + 150 = 120 left gives 48.
		Assert.Equal(48f, Hit(130, 12.5f, "Bip001 Spine1"), 3);
		// At 20 units, 0 - 300 is below zero, so the floor of 10 applies.
		Assert.Equal(10f, Hit(100, 20f, "Bip001 Spine1"), 3);
		// With 300 hp, 100 - 300 + 150 = -50, again the floor of 10.
		Assert.Equal(10f, Hit(300, 12.5f, "Bip001 Spine1"), 3);
	}

	[Fact]
	public void AHeadNamedBip001HeadUnderscoreDoublesTheDamage()
	{
		// Bip001 Head_Hit doubles 48 to 96 and the floor of 10 to 20, while plain Bip001 Head
		// takes the body's 48.
		Assert.Equal(96f, Hit(130, 12.5f, "Bip001 Head_Hit"), 3);
		Assert.Equal(48f, Hit(130, 12.5f, "Bip001 Head"), 3);
		Assert.Equal(20f, Hit(100, 20f, "Bip001 Head_Hit"), 3);
	}
}
