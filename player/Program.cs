// The start: a console program that plays the Unity player's part for the game's scripts.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		bool development = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--development") development = true;
			else { Console.Error.WriteLine("usage: player [--data DIR] [--development]"); return 2; }
		}
		var player = new Player(data, development);
		string line;
		while (!player.Quit && (line = Console.ReadLine()) != null)
			player.Execute(line);
		EngineHost.Close();
		return 0;
	}
}
