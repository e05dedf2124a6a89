using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player as its own process, as a user would, with typed commands and a data folder of its own.</summary>
public static class GameRun
{
	public static string NewData()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>Starts the player on <paramref name="data"/>, types the commands, then quit, and returns all it printed.</summary>
	public static string Play(string data, bool development, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(data);
		if (development) start.ArgumentList.Add("--development");
		using (var p = Process.Start(start))
		{
			var error = p.StandardError.ReadToEndAsync();
			foreach (string command in commands) p.StandardInput.WriteLine(command);
			p.StandardInput.WriteLine("quit");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(120000), "the player did not stop");
			Assert.True(p.ExitCode == 0, "the player failed: " + error.Result);
			return output + error.Result;
		}
	}

	public static string Play(params string[] commands) { return Play(NewData(), false, commands); }

	/// <summary>A data folder whose save holds what change makes of a new game's records, written as the game writes them.</summary>
	public static string Saved(Action change)
	{
		string data = NewData();
		EngineHost.Reset();
		EngineHost.DataPath = data;
		new GameObject("ConstInstance").AddComponent<ConstInstance>();
		change();
		ConstInstance.storeData(StoreDataType.PlayerInfo, true);
		ConstInstance.storeData(StoreDataType.StageStatus, true);
		ConstInstance.storeData(StoreDataType.LevleStatus, true);
		ConstInstance.writeFile();
		return data;
	}

	/// <summary>A data folder whose save holds this cash and coin, as earlier missions would leave it.</summary>
	public static string Saved(int cash, int coin)
	{
		return Saved(() => { ConstInstance.updatePlayerCash(cash); ConstInstance.updatePlayerCoin(coin); });
	}
}
