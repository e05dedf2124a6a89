// Stand-ins for the AppBrain and SMAAD facades (Paladin.Util.Ad). They say what they are asked on
// the console, show nothing and credit nothing.
using System;

namespace Paladin.Util.Ad
{
	public static class AppBrainFacade
	{
		public static void init() { Console.WriteLine("AppBrain: init"); }
		// No remote settings here: the default is returned.
		public static string getSettings(string key, string defaultValue)
		{
			Console.WriteLine("AppBrain: getSettings " + key);
			return defaultValue;
		}
		public static void showInterstitial() { Console.WriteLine("AppBrain: showInterstitial"); }
		public static void showOfferWall() { Console.WriteLine("AppBrain: showOfferWall"); }
	}

	public static class SmaadFacade
	{
		public static void showOfferWall(string zoneId) { Console.WriteLine("Smaad: showOfferWall"); }
	}
}
