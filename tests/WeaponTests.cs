using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Weapons, drop items and skills in a campaign stage (1-1 unless said), and the rules they rest on.</summary>
public class WeaponTests
{
	static readonly string[] ToLevelSelect = {"tap", "wait 1", "click PlayGame", "wait 1"};
	static readonly string[] FromLevelSelect = {"click Level_2", "click SubLevel_1_0", "click Play", "wait 1", "tap"};
	// The crosshair goes to (x, y) with a touch at (x/2.1 + 10, y/2.1 + 10) (README): the sky, a head, a chest.
	const string AimSky = "tap 57.62 200.48", AimHead = "tap 200.476 133.81", AimChest = "tap 200.476 124.286";
	static readonly string[] Shot = {"press WeaponFire", "release WeaponFire"};

	static string[] Cat(params string[][] parts)
	{
		var all = new List<string>();
		foreach (string[] part in parts) all.AddRange(part);
		return all.ToArray();
	}

	static string[] Run(params string[] commands) { return commands; }

	static string Play(params string[][] parts) { return GameRun.Play(Cat(parts)); }

	static readonly string[] ToShop = Cat(ToLevelSelect, Run("click Store", "wait 1"));
	static readonly string[] ShopToStage = Cat(Run("click Back", "wait 2"), FromLevelSelect);

	/// <summary>Stage 1-1 from a save holding this cash and coin (as earlier missions leave it), after a purchase in the gun shop.</summary>
	static string Bought(int cash, int coin, bool development, string[] purchase, params string[][] then)
	{
		return GameRun.Play(GameRun.Saved(cash, coin), development, Cat(ToShop, purchase, ShopToStage, Cat(then)));
	}

	[Fact]
	public void ReloadByTheButtonAndOnAnEmptyMagazineSpendsTheReserve()
	{
		string output = Play(ToLevelSelect, FromLevelSelect, Run("wait 3", AimSky), Shot, Run("wait 0.2"), Shot, Run("wait 0.2", "show Ammo0",
			"press WeaponReload", "release WeaponReload", "wait 1", "show Ammo0", "wait 1.1", "show Ammo0",
			"press WeaponFire", "wait 4.5", "release WeaponFire", "show Ammo0", "wait 1", "show Ammo0", "wait 1.1", "show Ammo0"));
		// Two shots, a reload of 2 s that takes two rounds from the reserve; then the emptied magazine reloads by itself.
		Assert.Contains("Ammo0: 28/120\nAmmo0: 28/120\nAmmo0: 30/118\nAmmo0: 0/118\nAmmo0: 0/118\nAmmo0: 30/88\n", output);
	}

	[Fact]
	public void TheGunButtonSwitchesToTheOtherGunAndAPistolReloadKeepsItsReserve()
	{
		string output = Play(ToLevelSelect, FromLevelSelect, Run("wait 3", AimSky, "press WeaponA", "wait 1", "show"), Shot, Run("wait 0.5",
			"show Ammo1", "press WeaponReload", "release WeaponReload", "wait 1.6", "show Ammo1", "press WeaponB", "wait 1", "show"), Shot, Run("wait 0.2", "show Ammo0"));
		// Only the held gun's button shows.
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponB, WeaponC, Pause\nAmmo1: 6/99\nAmmo1: 7/99\n", output);
		Assert.Contains("buttons: WeaponFire, WeaponReload, WeaponA, WeaponC, Pause\nAmmo0: 29/120\n", output);
	}

	[Fact]
	public void AShotgunShotFiresItsPellets()
	{
		string output = Bought(1200, 0, false, Run("click Item_0_3", "click Buy"), Run("wait 3", "show", AimChest), Shot, Run("wait 0.2", "show"));
		Assert.Contains("label Enemies: En:3\nlabel Wave: W:1\nlabel TotalEnemies: 005\n", output);
		Assert.Contains("label Ammo0: 6/24\n", output);
		// One shell kills the pistolman and the rifleman before him, and its last pellets pick up the helmet the pistolman dropped.
		Assert.Contains("label Enemies: En:1\nlabel Wave: W:1\nlabel TotalEnemies: 003\nlabel Hits: TH:1\nlabel Shots: TS:1\nlabel HitRate: HR:100%\r\nBH:0,SM:0,G:1,P:0\n", output);
		Assert.Contains("label Ammo0: 5/24\n", output);
	}

	[Fact]
	public void AFragGrenadeThrownAtTheEnemiesKillsThem()
	{
		string output = Play(ToLevelSelect, FromLevelSelect, Run("wait 3", "press WeaponC", "release WeaponC", "wait 0.5", "show", "wait 3.5", "show"));
		string[] screens = output.Split("scene: ");
		// Thrown: grenade mode holds no reload; then the blast kills both riflemen.
		Assert.Contains("label Enemies: En:2\nlabel Wave: W:1\nlabel TotalEnemies: 005\nlabel Hits: \nlabel Shots: TS:1\n", screens[1]);
		Assert.Contains("WeaponReload (disabled)", screens[1]);
		Assert.Contains("label Enemies: En:0\nlabel Wave: W:1\nlabel TotalEnemies: 003\n", screens[2]);
		Assert.Contains("label Ammo2: 2\n", screens[2]);
	}

	[Fact]
	public void AFragAtThePlayersFeetHurtsHimByTheBlastsFalloff()
	{
		// It bursts on the floor 0.93 units from his spine: 15 x (3.5 - 0.93) / 3.5; a rifleman's shot took 5 before.
		string output = GameRun.Play(GameRun.NewData(), true, Cat(ToLevelSelect, FromLevelSelect,
			Run("wait 2", "tap 190.7 75.5", "press WeaponC", "release WeaponC", "wait 4", "show HPBar")));
		Assert.Contains("GameControl applyDamage() = 10.98992", output);
		Assert.Contains("HPBar\n  HP: 084\n", output);
	}

	[Fact]
	public void AFlashbangStunsTheEnemiesSoAKillCountsAsFlashed()
	{
		// Bought for coin, with its grenades for cash.
		string output = Bought(200, 20, true, Run("click Tab2", "click Item_2_1", "click Buy", "click BuyAmmo"),
			Run("wait 3", "press WeaponC", "release WeaponC", "wait 3.5", "show HPBar", "wait 2", "show HPBar", AimHead), Shot, Run("wait 0.2"));
		// Stunned, the enemies hold their fire; the head shot's kill is a flashed kill. The blast, 3 units ahead of the player, takes 3.4 from him too.
		Assert.Contains("GameControl applyDamage() = 3.437661\n", output);
		Assert.Contains("HPBar\n  HP: 093\nHPBar\n  HP: 093\n", output);
		Assert.Contains("be killed!\ncurrentFlashedKillCombo = 1\n", output);
	}

	[Fact]
	public void ShootingTheItemASupplyDropperLeftPicksItUp()
	{
		// The pistolman dies at the ninth second of fire; his ammo box comes to rest on the head of the rifleman behind him.
		string output = Play(ToLevelSelect, FromLevelSelect, Run("wait 2", AimHead, "press WeaponFire", "wait 8.9", "release WeaponFire", "wait 2",
			"show Ammo0", "tap 199.71 139"), Shot, Run("wait 0.2", "show Ammo0"));
		Assert.Contains("Ammo0: 9/90\nAmmo0: 8/150\n", output);
	}

	[Fact]
	public void TheSkillButtonHealsThenWaitsOutItsCooldown()
	{
		// Bella heals 30 every 20 s at most.
		string[] skill = {"show HPBar", "press Skill", "release Skill", "show HPBar"};
		string output = Bought(1000, 0, false, Run("click Tab3", "click Item_3_1", "click Buy"), Run("wait 30"), skill, Run("wait 10"), skill, Run("wait 10.5"), skill);
		Assert.Contains("HP: 052\nHPBar\n  HP: 082\n", output);
		Assert.Contains("HP: 073\nHPBar\n  HP: 073\n", output);
		Assert.Contains("HP: 050\nHPBar\n  HP: 080\n", output);
	}

	[Fact]
	public void ShootingAnIncomingGrenadeBurstsItWhereItIs()
	{
		// Stage 2-2 (opened by the debug page): the grenadier comes in the third wave; 5.4 s after the reload he lobs a grenade at the player.
		string output = GameRun.Play(GameRun.NewData(), true, Cat(Run("tap", "wait 1", "click Option", "click Unlock AllMap", "click Accept",
			"click PlayGame", "wait 1", "click Level_3", "click SubLevel_2_1", "click Play", "wait 1", "tap", "wait 2", AimHead,
			"press WeaponFire", "wait 23.6", "release WeaponFire", "press WeaponReload", "release WeaponReload", "tap 200.6 142.76", "wait 5", "frames 29"),
			Shot, Run("wait 2")));
		// Shot 1.5 m out of his hand, it bursts there: the three men of the wave and the item in reach take the blast, the player none.
		Assert.Contains("onButtonRelease = WeaponFire\ncharacter_02_01_010_3-1** applyDamage HP : 100 , damage : 45.1", output);
		Assert.Contains("character_03_01_010_3-2** applyDamage HP : 100 , damage : 45.1", output);
		Assert.Contains("character_04_01_0101_3-0** applyDamage HP : 120 , damage : 45.1", output);
		Assert.Contains(" hitItem : Ammo\n", output);
		Assert.DoesNotContain("Hit Player Damage", output);
	}

	[Fact]
	public void TheSniperRifleAimsThroughItsScopeAndShootsFromItsCentre()
	{
		string output = Bought(3000, 0, false, Run("click Item_0_4", "click Buy"), Run("wait 3", "show Crosshair", "show SniperCursor", AimSky), Shot,
			Run("wait 2.5", "show Enemies", AimHead), Shot, Run("wait 0.2", "show"));
		// The scope shows in place of the crosshair, which stays hidden where it started, on the first enemy's chest.
		Assert.Contains("Crosshair\nSniperCursor\n  SniperCursorIn\n", output);
		// Aimed at the sky the shot misses; aimed at a head it goes through three.
		Assert.Contains("\nEnemies: En:3\n", output);
		Assert.Contains("label Enemies: En:0\nlabel Wave: W:1\nlabel TotalEnemies: 002\nlabel Hits: TH:1\nlabel Shots: TS:2\n", output);
		Assert.Contains("label HeadShots: HS:3\n", output);
	}

	[Fact]
	public void ALauncherRoundBurstsOnContactAndHurtsWhatIsInItsRadius()
	{
		string output = Bought(0, 50, true, Run("click Item_0_6", "click Buy"), Run("wait 3", AimChest), Shot, Run("frames 10", "show Enemies", "wait 0.3", "show"));
		// It leaves the muzzle a tenth of a second after the press and bursts on the first enemy, well before a grenade's 3 s.
		int shown = output.IndexOf("\nEnemies: En:3\n");
		Assert.InRange(shown, 0, output.IndexOf("** applyDamage"));
		// The three enemies at the firing spot are hurt the less the farther they stand, and die; the player, 3 units behind them, takes 2.3.
		Assert.Contains("character_01_01_010_1-0** applyDamage HP : 100 , damage : 234.97", output);
		Assert.Contains("character_01_01_0101_1-2** applyDamage HP : 100 , damage : 209.50", output);
		Assert.Contains("label HP: 098\nlabel Enemies: En:0\nlabel Wave: W:1\nlabel TotalEnemies: 002\n", output);
		Assert.Contains("label Ammo0: 5/6\n", output);
	}

	// ---- Rules, in the test's own process.

	/// <summary>A new run of a new game, after these commands.</summary>
	static Player Live(params string[][] commands)
	{
		var player = new Player(GameRun.NewData(), false);
		foreach (string command in Cat(commands)) player.Execute(command);
		return player;
	}

	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	/// <summary>An enemy as the stage builds them: a tagged root holding the hp, hit on an untagged part.</summary>
	static ModelHP Target(Vector3 at, float hp, Vector3 size)
	{
		var root = new GameObject("Target") { layer = LayerMask.NameToLayer("Enemy"), tag = "Tag_Blood" };
		root.transform.position = at;
		var part = new GameObject("Bip001 Spine1") { layer = root.layer };
		part.transform.parent = root.transform;
		part.transform.localPosition = Vector3.zero;
		part.AddComponent<BoxCollider>().size = size;
		var model = root.AddComponent<ModelHP>();
		model.hp = hp;
		return model;
	}

	static Boom_Remover Blast(string name, float enemyDamage)
	{
		EngineHost.Reset();
		Scenes.Register();
		var boom = ((GameObject)Object.Instantiate(Resources.Load("Prefab/particles/WeaponEffect/" + name))).GetComponent<Boom_Remover>();
		boom.SetbombEnemyDamage(enemyDamage);
		return boom;
	}

	[Fact]
	public void AFragBlastHurtsWhatIsInItsRadiusTheLessTheFarther()
	{
		Boom_Remover boom = Blast("explosion_grenade", 100);
		ModelHP target = Target(new Vector3(1.75f, 0, 0), 200, Vector3.one * 0.2f);
		boom.Boom();
		// 100 x (3.5 - distance) / 3.5.
		Assert.Equal(50f, 200 - target.hp, 3);
	}

	[Fact]
	public void EachDroppedItemHasItsEffect()
	{
		Player player = Live(ToLevelSelect, FromLevelSelect, Run("wait 3"));
		var control = Find<GameControl>();
		PlayerInfo info = ConstInstance.getPlayerInfo();
		System.Action<DropItem, int> pick = (item, money) => control.hitItem(item, new GameObject("item"), money);
		info.hp = 50;
		pick(DropItem.Medic, 0);
		Assert.Equal("090", Label("HP"));
		pick(DropItem.Medic, 0);
		Assert.Equal(100f, info.hp);
		// The rifle's supply is 60, the pistol's none; a grenade is one.
		pick(DropItem.Ammo, 0);
		Assert.Equal("30/180 7/99", Label("Ammo0") + " " + Label("Ammo1"));
		pick(DropItem.Grenade, 0);
		Assert.Equal("4", Label("Ammo2"));
		pick(DropItem.Cash, 10);
		Assert.Equal(20, info.killMoney);
		// Big heads for the enemies only.
		pick(DropItem.Scope, 0);
		foreach (ModelBodyAnimator body in Object.FindObjectsOfType(typeof(ModelBodyAnimator)))
			Assert.Equal(body.isPlayer ? 1f : 1.5f, body.getBigHeadSize());
		pick(DropItem.Helmet, 0);
		control.applyDamage(30);
		Assert.Equal(100f, info.hp);
		pick(DropItem.Beverages, 0);
		Assert.True(control.getPowerUpMode());
		Assert.Equal(0.5f, control.getPowerUpModeNumber());
		// Half speed for 5 real seconds; the power-up lasts 10.
		pick(DropItem.SlowMotion, 0);
		Assert.Equal(0.5f, Time.timeScale);
		player.Execute("wait 4.9");
		Assert.Equal(0.5f, Time.timeScale);
		player.Execute("wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(control.getPowerUpMode());
		// The air strike's bomb hits every enemy on the field for 50.
		pick(DropItem.WalkieTalkie, 0);
		player.Execute("wait 2");
		foreach (ModelHP model in Object.FindObjectsOfType(typeof(ModelHP)))
			Assert.Equal(model.gameObject.layer == LayerMask.NameToLayer("Player") ? 100f : 50f, model.hp);
	}
}
