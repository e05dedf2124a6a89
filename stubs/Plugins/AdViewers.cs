// Stand-ins for the ad and offer-wall SDK wrappers (AdMob, Adwo, Umeng, DianJin, Yijifen, TNK,
// AdSize). They say what they are asked on the console, show nothing and credit nothing.
using System;

/// <summary>
/// Every constructor and method here only writes a line naming the call to the console, and
/// setupAds adds its isShow flag. YijifenViewer and TNKViewer build one shared instance, which also
/// prints, the first time Instance is read.
/// </summary>
public static class AdSize
{
	public const int Default = 0;
}

public class AdMobViewer
{
	public AdMobViewer(int channel, int local, bool debug) { Console.WriteLine("AdMob: create"); }
	public void setupAds(bool isShow, int position, bool debug) { Console.WriteLine("AdMob: setupAds " + isShow); }
}

public class AdwoViewer
{
	public AdwoViewer(int channel, int local, bool debug) { Console.WriteLine("Adwo: create"); }
	public void setupAds(bool isShow, int position, bool debug) { Console.WriteLine("Adwo: setupAds " + isShow); }
}

public class UmengViewer
{
	public UmengViewer(int channel, int local, bool debug) { Console.WriteLine("Umeng: create"); }
	public void setupAds(bool isShow, int position, bool debug) { Console.WriteLine("Umeng: setupAds " + isShow); }
	public void showExchange(bool debug) { Console.WriteLine("Umeng: showExchange"); }
}

public class DianJinViewer
{
	public DianJinViewer() { Console.WriteLine("DianJin: create"); }
	public void init(int channel, int local, bool debug) { Console.WriteLine("DianJin: init"); }
	public void setupAds(bool isShow, int position, bool debug) { Console.WriteLine("DianJin: setupAds " + isShow); }
	public void showOfferWall(bool debug) { Console.WriteLine("DianJin: showOfferWall"); }
	public void destroy() { Console.WriteLine("DianJin: destroy"); }
}

public class YijifenViewer
{
	static YijifenViewer instance;
	public static YijifenViewer Instance { get { return instance ?? (instance = new YijifenViewer()); } }

	public YijifenViewer() { Console.WriteLine("Yijifen: create"); }
	public void init(int channel, int local, bool debug) { Console.WriteLine("Yijifen: init"); }
	public void showOfferWall(bool debug) { Console.WriteLine("Yijifen: showOfferWall"); }
	public void destroy() { Console.WriteLine("Yijifen: destroy"); }
}

public class TNKViewer
{
	static TNKViewer instance;
	public static TNKViewer Instance { get { return instance ?? (instance = new TNKViewer()); } }

	public TNKViewer() { Console.WriteLine("TNK: create"); }
	public void init(int channel, int local, bool isPaid, bool debug) { Console.WriteLine("TNK: init"); }
	public void initAdvertiser() { Console.WriteLine("TNK: initAdvertiser"); }
	public void showOfferWall(bool debug) { Console.WriteLine("TNK: showOfferWall"); }
	public void destroy() { Console.WriteLine("TNK: destroy"); }
}
