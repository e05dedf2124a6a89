using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A stage of each other mode from level select to its clear and its fail, and the rules they rest on.
/// Stages: 1-4 Hostage, 1-5 Boss, 1-6 Assault, 2-3 Survival, 2-4 Hunting, 2-5 Hostage with a kidnapper, 2-6 VIP.</summary>
public class ModeTests
{
	// The results' buttons after a clear (the next stage opened) and after a fail.
	const string Cleared = "buttons: Retry, Next, LevelSelect", Failed = "buttons: Retry, Next (disabled), LevelSelect";
	static readonly object[] Fire = {"press WeaponFire", "wait 1.2", "release WeaponFire"};

	/// <summary>A data folder whose save opens chapter c up to its stage s (counted from 1), not the next.</summary>
	static string Open(int c, int s)
	{
		return GameRun.Saved(() =>
		{
			ConstInstance.MainLevelData[0][c] = 1;
			for (int i = 0; i < s; i++) ConstInstance.CampaignLevelData[c][i][0] = 1;
		});
	}

	/// <summary>From the title through level select into stage c-s, past its briefing.</summary>
	static string[] To(int c, int s)
	{
		return new[] {"tap", "wait 1", "click PlayGame", "wait 1", "click Level_" + (c + 1), "click SubLevel_" + c + "_" + (s - 1), "click Play", "wait 1", "tap"};
	}

	static void Flatten(List<string> all, object[] commands)
	{
		foreach (object o in commands) if (o is object[] a) Flatten(all, a); else all.Add((string)o);
	}

	static string data;

	static string Play(int c, int s, params object[] commands)
	{
		var all = new List<string>(To(c, s));
		Flatten(all, commands);
		string output = GameRun.Play(data = Open(c, s), false, all.ToArray());
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	/// <summary>Whether the last stage played was cleared: only a clear saves the count of stages passed.</summary>
	static bool WasCleared() { return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")).Contains("Rating\t"); }

	static string Last(string output) { return output.Substring(output.LastIndexOf("scene:")); }

	[Fact]
	public void SurvivalIsClearedWhenItsTimeRunsOut()
	{
		string output = Play(2, 3, "wait 2", "show", "wait 38", "show");
		Assert.Contains("label Survival: 0:29\n", output);
		Assert.Contains(Cleared, Last(output));
	}

	[Fact]
	public void AssaultIsClearedWhenItsTimeRunsOut()
	{
		string output = Play(1, 6, "wait 2", "show", "wait 45", "show");
		Assert.Contains("label Assault: 039\n", output);
		Assert.Contains("label StageName: 1-6\n", Last(output));
		Assert.True(WasCleared());
	}

	[Fact]
	public void HostagesWhoWalkOutAreSavedAndClearTheStage()
	{
		string output = Play(1, 4, "wait 40", "show", "wait 30", "show");
		Assert.Contains("label Hostage: 0/2\nlabel Hostage2: 01/02\n", output);
		Assert.Contains("label KillScore: 600\n", output);
		Assert.Contains("label Kills: 2\n", output);
		Assert.Contains(Cleared, Last(output));
	}

	[Fact]
	public void ShootingTwoHostagesFailsTheStage()
	{
		// Each hostage crosses the middle of the view at z 11 or 12, where a bullet kills it.
		string output = Play(1, 4, "wait 2", "tap 200.476 100.476", "wait 14", Fire, "wait 16.4", Fire, "wait 8", "show");
		Assert.Contains("label CasualtyScore: -200\n", output);
		Assert.Contains("label Kills: 0\n", output);
		Assert.Contains("label Casualties: 2\n", output);
		Assert.Contains(Failed, Last(output));
	}

	[Fact]
	public void AKidnappedHostageIsSavedOnlyOnceItsKidnapperIsDead()
	{
		// The kidnapper holds his hostage on the lift at x 3, z 13.9.
		string shot = Play(2, 5, "wait 2", "tap 244.29 124.29", "wait 2", "press WeaponFire", "wait 0.6", "release WeaponFire", "wait 6", "show");
		Assert.Contains("label Hostage2: 01/02\n", shot);
		string spared = Play(2, 5, "wait 25", "show");
		Assert.Contains("label Hostage2: 00/02\n", spared);
		// The kidnapper, his hostage and the hostage fill wave 0; each of the four others (two of each kind) is seeded
		// to a later wave or spread once, so the last wave holds one of each kind.
		string waves = GameRun.Play(Open(2, 5), true, To(2, 5));
		Assert.Contains("[ Wave ID 2 ] = UnityScript.Lang.Array, used models = 2", waves);
	}

	[Fact]
	public void TheVipEscortedToTheExitClearsTheStageAndItsDeathFails()
	{
		string output = Play(2, 6, "wait 2", "show", "wait 28", "show");
		Assert.Contains("label VIP: 022\nlabel VIP2: 100\n", output);
		Assert.Contains("label KillScore: 500\n", output);
		Assert.Contains("label Kills: 100\nlabel Accuracy: 0%\n", output);
		Assert.True(WasCleared());
		// Escorted, it walks 3 units ahead of the camera; the player's burst kills it.
		output = Play(2, 6, "wait 2", "tap 146 97.05", "wait 7", "press WeaponFire", "wait 0.3", "release WeaponFire", "wait 8", "show");
		Assert.Contains("label Kills: 0\n", output);
		Assert.Contains("label Casualties: 1\n", output);
		Assert.False(WasCleared());
	}

	[Fact]
	public void ABossStageIsClearedOnceTheBossAndHisWaveAreDeadWithItsTimeLeft()
	{
		// Head shots kill the three riflemen, then the boss (600 hp) at the 16th second.
		string output = Play(1, 5, "wait 2", "tap 200.476 133.81", "press WeaponFire", "wait 30", "release WeaponFire", "wait 8", "show", "show Result");
		Assert.Contains("label KillScore: 1300\n", output);
		// The result's time row shows the seconds left of the data's 60.
		Assert.Contains("label Kills: 44\n", Last(output));
		Assert.Contains("  Row1 sprite result_font_time\n", output);
		Assert.Contains("  Star3 sprite result_star_light\n", output);
		Assert.Contains(Cleared, Last(output));
		Assert.Contains("PlayerInfo\t430,", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
	}

	static readonly object[] Hunt = {"wait 2", "tap 200.476 102.857", "wait 7.5", Fire, "wait 10.4", Fire};

	[Fact]
	public void HuntingIsClearedWithEnoughMeatWhenTheTimeEndsAndAShotCivilianIsACasualty()
	{
		// Deer cross the middle of the view at z 12 and 13.5; the walker stops at x -6.6, z 12.
		string output = Play(2, 4, Hunt, "wait 8", "tap 91.62 102.857", "wait 2", "press WeaponFire", "wait 0.5", "release WeaponFire", "wait 20", "show");
		Assert.Contains("label Kills: 30\n", output);
		Assert.Contains("label LifeScore: -100\n", output);
		Assert.Contains("label Hurt: 1\n", output);
		Assert.Contains(Cleared, Last(output));
		output = Play(2, 4, "wait 50", "show");
		Assert.Contains("label Kills: 0\n", output);
		Assert.Contains(Failed, Last(output));
	}

	[Fact]
	public void TheDebugPagesUndeadSwitchLetsNoEnemyShotHurt()
	{
		// Stage 1-1's riflemen hurt a player who stands 30 s in their fire (WeaponTests' skill test); undead, he keeps all his hp.
		string output = GameRun.Play(GameRun.NewData(), true, "tap", "wait 1", "click Option", "click UnDead: False", "click Accept",
			"click PlayGame", "wait 1", "click Level_2", "click SubLevel_1_0", "click Play", "wait 1", "tap", "wait 60", "show HPBar");
		Assert.Contains("HPBar\n  HP: 100\n", output);
		Assert.DoesNotContain("GameControl applyDamage()", output);
	}

	static Player Start(int c, int s)
	{
		data = Open(c, s);
		EnemyWayPoint.clear();
		var player = new Player(data, false);
		foreach (string command in To(c, s)) player.Execute(command);
		return player;
	}

	[Fact]
	public void DyingBeforeTheTimeRunsOutFailsSurvivalAndAssault()
	{
		foreach (int[] stage in new[] { new[] {2, 3}, new[] {1, 6} })
		{
			Player player = Start(stage[0], stage[1]);
			ConstInstance.getPlayerInfo().hp = 4;
			player.Execute("wait 40");
			Assert.Equal(0f, ConstInstance.getPlayerInfo().hp);
			Assert.NotNull(GameObject.Find("Result"));
			Assert.False(WasCleared());
		}
	}
}
