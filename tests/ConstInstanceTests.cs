/*
 * Checks the save, money, star and unlock rules of ConstInstance and LevelData by booting a game
 * on a data folder and reading back what it holds. Boot resets the host and adds a fresh
 * ConstInstance, so a second Boot on the same folder shows only what reached disk.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules ConstInstance and LevelData hold: saving, money, progress, stars and the trial gate.</summary>
public class ConstInstanceTests
{
	/// <summary>Starts a game on the data folder as the title scene does: a ConstInstance loads the save in Awake.</summary>
	static void Boot(string data)
	{
		EngineHost.Reset();
		EngineHost.DataPath = data;
		new GameObject("ConstInstance").AddComponent<ConstInstance>();
	}

	[Fact]
	public void WrittenRecordsComeBackAndStagedOnesOnlyWhenWritten()
	{
		string data = GameRun.NewData();
		Boot(data);
		// Starting amounts are read, not assumed, so the checks hold for whatever a new data
		// folder begins with.
		int cash = ConstInstance.getPlayerCash(), coin = ConstInstance.getPlayerCoin();
		ConstInstance.updatePlayerCash(250);
		ConstInstance.updatePlayerCoin(-3);
		int[] setting = ConstInstance.getGameSetting();
		setting[(int)GameSetting.MusicVolume] = 40;
		ConstInstance.updateGameSetting(setting);
		// Rebooting on the same folder is the persistence check: with 100 cash and 10 coins at the
		// start, expect 350, 7 and volume 40.
		Boot(data);
		Assert.Equal(cash + 250, ConstInstance.getPlayerCash());
		Assert.Equal(coin - 3, ConstInstance.getPlayerCoin());
		Assert.Equal(40, ConstInstance.getMusicVolume());

		// This change comes after the last setting write, and the reboot is expected to drop it:
		// cash stays at cash + 250, not cash + 1250.
		ConstInstance.updatePlayerCash(1000);
		Boot(data);
		Assert.Equal(cash + 250, ConstInstance.getPlayerCash());
	}

	[Fact]
	public void StarsKeepTheBestAndASurvivedStageOpensTheNext()
	{
		Boot(GameRun.NewData());
		ConstInstance.setLevelIndex(new Vector2(1, 0));
		Assert.Equal(Vector2.zero, ConstInstance.getNextLevel());
		int[] score = LevelData.EvaluateScore[1][0];
		// Exactly the two-star threshold earns 2. A score one below the one-star threshold returns
		// 0, yet the stored stars keep the better 2.
		Assert.Equal(2, ConstInstance.updateEvaluateLevel(score[(int)EvaluateScoreRule.Star2Score]));
		Assert.Equal(0, ConstInstance.updateEvaluateLevel(score[(int)EvaluateScoreRule.Star1Score] - 1));
		Assert.Equal(2, ConstInstance.CampaignLevelData[1][0][1]);
		Assert.Equal(1, ConstInstance.updateLevelProgress()[3]);
		Assert.Equal(new Vector2(1, 1), ConstInstance.getNextLevel());
		Assert.Equal("2", ConstInstance.getAllStageStar());
	}

	[Fact]
	public void TrialGateKeepsLaterChaptersClosed()
	{
		Boot(GameRun.NewData());
		Assert.True(ConstInstance.VersionLevelCheck(2));
		Assert.False(ConstInstance.VersionLevelCheck(3));
		// Chapters 1 and 2 get three stars everywhere after unlocking, yet the progress refresh is
		// expected to open chapter 2 only and leave chapter 3 onward at 0.
		ConstInstance.UnlockAllStage(true);
		foreach (int[] stage in ConstInstance.CampaignLevelData[2]) stage[1] = 3;
		foreach (int[] stage in ConstInstance.CampaignLevelData[1]) stage[1] = 3;
		ConstInstance.updateLevelProgress();
		Assert.Equal(1, ConstInstance.MainLevelData[0][2]);
		for (int c = 3; c < ConstInstance.MainLevelData[0].Length; c++)
			Assert.Equal(0, ConstInstance.MainLevelData[0][c]);
	}
}
