// The start: a console program that plays the Unity player's part for the game's scripts.
using System;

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
			else if (args[i] == "--use" && i + 1 < args.Length && Use(args[++i])) { }
			else { Console.Error.WriteLine("usage: player [--data DIR] [--development] [--use SERVICE]..."); return 2; }
		}
		var player = new Player(data, development);
		string line;
		while (!player.Quit && (line = Console.ReadLine()) != null)
			player.Execute(line);
		return 0;
	}

	// A build with one more ad, offer-wall or analytics service switched on: ConstInstance.use<SERVICE>.
	static bool Use(string service)
	{
		var flag = typeof(ConstInstance).GetField("use" + service);
		if (flag == null || flag.FieldType != typeof(bool)) return false;
		flag.SetValue(null, true);
		return true;
	}
}
