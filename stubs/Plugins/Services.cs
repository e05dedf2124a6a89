// Stand-ins for the Flurry analytics plugin (FlurryAndroid), the Tapjoy plugin (TapjoyAndroid) and
// the push-message wrapper (GCMFacade). They say what they are asked on the console and credit
// nothing.
using System;
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static void setContinueSessionMillis(long millis) { Console.WriteLine("Flurry: setContinueSessionMillis " + millis); }
	public static void onStartSession(string apiKey, bool a, bool b, bool c) { Console.WriteLine("Flurry: onStartSession"); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters) { Console.WriteLine("Flurry: logEvent " + eventName); }
	public static void onPageView() { Console.WriteLine("Flurry: onPageView"); }
}

public static class TapjoyAndroid
{
	public static void init(string appId, string secretKey, bool debug) { Console.WriteLine("Tapjoy: init"); }
	public static void showOffers() { Console.WriteLine("Tapjoy: showOffers"); }
	public static int getTapPoints()
	{
		Console.WriteLine("Tapjoy: getTapPoints");
		return 0;
	}
}

public class GCMFacade
{
	static GCMFacade instance;
	public static GCMFacade Instance { get { return instance ?? (instance = new GCMFacade()); } }

	public void setDebugMode(bool debug) { Console.WriteLine("GCM: setDebugMode " + debug); }
	public void registerGCM() { Console.WriteLine("GCM: registerGCM"); }
	public void unregisterGCM() { Console.WriteLine("GCM: unregisterGCM"); }
}
