/*
 * Drives the main menu: it shows or hides its panel, switches to the option and help panels, opens
 * links from a static table, and manages banners and offer walls chosen by ConstInstance flags.
 * Start sets button visibility and calls showAD(true), whose first call creates the ad viewers;
 * later calls only show or hide the banner. The isPause flag, set by setPause, the quit coroutine
 * and the cash coroutine, stops Update from reacting to the back input. Quitting destroys the
 * active offer viewer, may show an interstitial and then exits.
 */
using UnityEngine;
using System.Collections;
using Paladin.Util;
using Paladin.Util.Ad;

[System.Serializable]
public class MainMenuHandler : MonoBehaviour
{
	public UIPanel mainMenuPanel;
	public OptionHandler optionHandler;
	public HelpHandler helpHandler;
	public UIButton moreGame;
	public UIButton moreCash;
	public UIButton twitter;
	public UIButton weibo;
	
	/// <summary>
	/// Built once when the class is initialized, from build locale, operator channel and paid
	/// flags: 0 social page, 1 second social or blog link, 2 mail link, 3 and 4 the same store-page
	/// expression. Store entries fall back to an empty string when the operator channel matches
	/// none of those listed.
	/// </summary>
	public static string[] webURL ={
		(ConstInstance.buildLocal!=Local.ko_KR?"http://m.facebook.com/ExampleStudio": "https://m.facebook.com/ExamplePublisher"),
		(ConstInstance.buildLocal==Local.zh_CN?"http://weibo.cn/examplestudio":(ConstInstance.buildLocal==Local.ko_KR?"http://blog.example/publisher":"http://mobile.twitter.com/ExampleStudio")),
		(ConstInstance.buildLocal !=Local.ko_KR?"mailto:support@studio.example":"mailto:support@publisher.example"),
		ConstInstance.operatorChannel==OperatorChannel.AndroidMarket ?
			(ConstInstance.buildLocal==Local.ja_JP?"market://details?id=com.example.GunStrikeJP"
			:(ConstInstance.buildLocal==Local.zh_CN?"market://details?id=com.example.GunStrikeCN"
			:(ConstInstance.buildLocal==Local.zh_TW?"market://details?id=com.example.GunStrikeTW"
			:(ConstInstance.isXperiaPlayPaid?"market://details?id=com.example.GunStrikeXPlay"
			:(ConstInstance.buildLocal==Local.ko_KR?(ConstInstance.isPaidVersion?"market://details?id=com.example.GunStrikeGooglePaids"
			:"market://details?id=com.example.GunStrikeGoogleFrees")
			:"market://details?id=com.example.GunStrike"))))):
			ConstInstance.operatorChannel==OperatorChannel.Amazon ? "http://www.amazon.com/gp/mas/dl/android?p=com.example.GunStrike"
			:(ConstInstance.operatorChannel==OperatorChannel.SMart ? "smart://details?id=com.example.GunStrikeTW":
			 (ConstInstance.operatorChannel==OperatorChannel.TStore? (ConstInstance.isPaidVersion? "tstore://PRODUCT_VIEW/0000354238/0" : "tstore://PRODUCT_VIEW/0000349100/0"):
			 (ConstInstance.operatorChannel==OperatorChannel.LG? "ozstore://STORE/PID=Q02010622521":
			 (ConstInstance.operatorChannel==OperatorChannel.KT? "cstore://detail?CONTENT_TYPE=APPLICATION&P_TYPE=c&P_ID=51200013831757&N_ID=A001004"
			:"")))),
		ConstInstance.operatorChannel==OperatorChannel.AndroidMarket ?
			(ConstInstance.buildLocal==Local.ja_JP?"market://details?id=com.example.GunStrikeJP"
			:(ConstInstance.buildLocal==Local.zh_CN?"market://details?id=com.example.GunStrikeCN"
			:(ConstInstance.buildLocal==Local.zh_TW?"market://details?id=com.example.GunStrikeTW"
			:(ConstInstance.isXperiaPlayPaid?"market://details?id=com.example.GunStrikeXPlay"
			:(ConstInstance.buildLocal==Local.ko_KR?(ConstInstance.isPaidVersion?"market://details?id=com.example.GunStrikeGooglePaids"
			:"market://details?id=com.example.GunStrikeGoogleFrees")
			:"market://details?id=com.example.GunStrike"))))):
			ConstInstance.operatorChannel==OperatorChannel.Amazon ? "http://www.amazon.com/gp/mas/dl/android?p=com.example.GunStrike"
			:(ConstInstance.operatorChannel==OperatorChannel.SMart ? "smart://details?id=com.example.GunStrikeTW":
			 (ConstInstance.operatorChannel==OperatorChannel.TStore? (ConstInstance.isPaidVersion? "tstore://PRODUCT_VIEW/0000354238/0" : "tstore://PRODUCT_VIEW/0000349100/0"):
			 (ConstInstance.operatorChannel==OperatorChannel.LG? "ozstore://STORE/PID=Q02010622521":
			 (ConstInstance.operatorChannel==OperatorChannel.KT? "cstore://detail?CONTENT_TYPE=APPLICATION&P_TYPE=c&P_ID=51200013831757&N_ID=A001004"
			:""))))
	};
	
	public virtual void  Start ()
	{
		// More-game shows only if one of its three providers is enabled, and more-cash only with
		// one of its offer walls. The two social buttons are exclusive: weibo for zh_CN builds,
		// twitter otherwise.
		moreGame.gameObject.SetActive(ConstInstance.useAppBrain||ConstInstance.useUmengExchange||ConstInstance.useSMAAD);
		moreCash.gameObject.SetActive(ConstInstance.useTapJoy || ConstInstance.useDianJinOfferWall || ConstInstance.useYijifenOfferWall);
		twitter.gameObject.SetActive(ConstInstance.buildLocal!=Local.zh_CN);
		weibo.gameObject.SetActive(ConstInstance.buildLocal==Local.zh_CN);
		if(ConstInstance.useAppBrain)
			AppBrainFacade.init();
		
		if(Debug.isDebugBuild){
			if(ConstInstance.useAppBrain)Debug.Log("AppBrain HotNews="+AppBrainFacade.getSettings("HotNews", "HotNews is empty"));
			if(ConstInstance.useAppBrain)Debug.Log("AppBrain SystemMessage="+AppBrainFacade.getSettings("SystemMessage", "SystemMessage is empty"));
		}
		
		showAD(true);
		FlurryUtil.FlurryInit();
	}

	int frameCount;
	/// <summary>
	/// Set by setPause, OnButtonQuitGame and getMoreCash; while true, Update ignores the back
	/// input.
	/// </summary>
	bool isPause;
	bool isShowAd;
	
	public virtual bool getPause()
	{
		return isPause;
	}
	
	public virtual void  setPause(bool pause)
	{
		isPause = pause;
		showAD(!pause);

	}

	#region AD
	/// <summary>
	/// adViewer holds the banner provider or the banner-style offer viewer, and adViewer2 holds an
	/// offer-wall viewer. Both are typed object, so each use casts by the same flags that chose the
	/// type.
	/// </summary>
	object adViewer;
	object adViewer2;
	
	public virtual void showAD(bool isShow)
	{
		// Creation runs only while both viewers are null, so it normally happens on the first
		// call. The first matching flag wins: AdMob, Adwo, Umeng, banner offer, then the two
		// walls. If no flag matches, both stay null and the check repeats on every call.
		if(adViewer == null && adViewer2 == null)
			if(ConstInstance.useAdMob)
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
			else if(ConstInstance.useAdwo)
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
			else if(ConstInstance.useUmeng){
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
				if(ConstInstance.useDianJinOfferWall){
					adViewer2 = new DianJinViewer();
					((DianJinViewer)adViewer2).init((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
				}
			}
		else if(ConstInstance.useDianJinOfferBanner)
		{
			adViewer = new DianJinViewer();
			((DianJinViewer)adViewer).init((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
		}
		else if(ConstInstance.useYijifenOfferWall)
		{
			// The Yijifen and TNK viewers come from their static Instance rather than from new.
			adViewer2 = YijifenViewer.Instance;
			((YijifenViewer)adViewer2).init((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, true);
		}
		else if(ConstInstance.useTNKOfferWall)
		{
			adViewer2 = TNKViewer.Instance;
			((TNKViewer)adViewer2).init((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, ConstInstance.isPaidVersion, true);
			((TNKViewer)adViewer2).initAdvertiser();
			
		}

		// Only adViewer receives the show flag; adViewer2 is not touched here. The cast follows
		// the same flag order as creation.
		if(adViewer!=null)
			if(ConstInstance.useAdMob)
				((AdMobViewer)adViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useAdwo)
				((AdwoViewer)adViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if(ConstInstance.useUmeng)
				((UmengViewer)adViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
		else if(ConstInstance.useDianJinOfferBanner)
			((DianJinViewer)adViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
	}
	
	#endregion AD
	// Update is called once per frame
	public virtual void Update ()
	{
		// This also keeps a running quit coroutine from being started again.
		if(isPause)return;
		
		// frameCount counts 1 to 6 over the first six unpaused Updates. From the seventh on, a
		// back input starts the quit coroutine.
		if(frameCount>5)
		{
		if(Utility.onBack_check())
			StartCoroutine(OnButtonQuitGame());
		}
		else
			++frameCount;
	}


	/// <summary>
	/// Buttons that leave the menu for another page use this to hide the banner together with the
	/// panel.
	/// </summary>
	public virtual void showPage(bool isShow, bool isShowAD)
	{
		showPage(isShow);
		showAD(isShowAD);
	}

	public virtual void  showPage (bool isShow)
	{
		mainMenuPanel.gameObject.SetActive(isShow);	
	}
	
	public virtual void  OnButtonQuitGame (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonQuitGame()");
		StartCoroutine(OnButtonQuitGame());
	}
	
	public virtual IEnumerator OnButtonQuitGame ()
	{
		// Set first so Update cannot start a second quit.
		isPause = true;
		AudioAmountManager.StopMusic();
		// Only the first matching flag's viewer is destroyed, in the order banner offer, offer
		// wall, then the two other walls.
		if(ConstInstance.useDianJinOfferBanner)
		{
			if(adViewer!=null)
				((DianJinViewer)adViewer).destroy();
		}
		else if(ConstInstance.useDianJinOfferWall)
		{
			if(adViewer2!=null)
				((DianJinViewer)adViewer2).destroy();
		}
		else if(ConstInstance.useYijifenOfferWall)
		{
			if(adViewer2!=null)
				((YijifenViewer)adViewer2).destroy();
		}
		else if(ConstInstance.useTNKOfferWall)
		{
			if(adViewer2!=null)
				((TNKViewer)adViewer2).destroy();
		}
		// Skipped once OnButtonMoreGame has set isShowingAppBrain. Otherwise the interstitial is
		// shown and the coroutine waits 0.5 s before Application.Quit.
		if(ConstInstance.useAppBrain && !ConstInstance.isShowingAppBrain)
		{
			AppBrainFacade.showInterstitial();
			yield return new WaitForSeconds(0.5f);
		}
		Application.Quit();
	}
	
	public virtual void  OnButtonPlayGame (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonPlayGame()");
		// Hides the banner before fading to the level-select scene.
		showAD(false);
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect");
	}

	
	public virtual void  OnButtonChallenge (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonChallenge()");
		showPage(false, false);
	}

	
	public virtual void  OnButtonGameCenter (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonGameCenter()");
		showPage(false, false);
	}
	
	public virtual void  OnButtonIAPStore (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonIAPStore()");
		showPage(false, false);
	}

	
	public virtual void  OnButtonOption (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonOption()");
		// Hides the menu and its banner, then opens the option panel in main-page mode.
		showPage(false, false);
		optionHandler.setDisplayMode(OptionMode.MainPage);
		optionHandler.showPage(true);
	}
	
	public virtual void  OnButtonHelp (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonHelp()");
		// Unlike the option button, this leaves the banner as it is, and HelpHandler's back only
		// re-shows the panel.
		showPage(false);
		helpHandler.showPage(true);
	}
	
	public virtual void  OnButtonMoreGame (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonMoreGame()");
		// Only the first enabled provider opens. The flag set here makes the quit flow skip its
		// interstitial.
		if(ConstInstance.useAppBrain){
			AppBrainFacade.showOfferWall();
			ConstInstance.isShowingAppBrain = true;
		}
		else if(ConstInstance.useUmengExchange)
		{
			if(adViewer!=null)
				((UmengViewer)adViewer).showExchange(false);
		}
		else if(ConstInstance.useSMAAD)
		{
			SmaadFacade.showOfferWall("YOUR_SMAAD_ZONE_ID");
		}
	}
	
	public virtual void  OnButtonMoreCash (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonMoreCash()");
		if(ConstInstance.useTapJoy)
			StartCoroutine(getMoreCash());
		else if(ConstInstance.useDianJinOfferWall)
		{
			// With the banner offer also enabled, the offer viewer is in adViewer; otherwise
			// showAD stored it in adViewer2 under the Umeng branch.
			if(ConstInstance.useDianJinOfferBanner)
			{
				if(adViewer!=null)
					((DianJinViewer)adViewer).showOfferWall(Debug.isDebugBuild);
			}
			else
			{
				if(adViewer2!=null)
					((DianJinViewer)adViewer2).showOfferWall(Debug.isDebugBuild);
			}
		}
		else if(ConstInstance.useYijifenOfferWall)
		{
			if(adViewer2!=null)
				((YijifenViewer)adViewer2).showOfferWall(Debug.isDebugBuild);
		}
		else if(ConstInstance.useTNKOfferWall)
		{
			if(adViewer2!=null)
				((TNKViewer)adViewer2).showOfferWall(Debug.isDebugBuild);
		}
	}

	/// <summary>
	/// isPause blocks the back input across the 1 s between SDK init and showing offers, and is
	/// cleared after points are requested. Init runs again on every press.
	/// </summary>
	public virtual IEnumerator getMoreCash()
	{
		ConstInstance.PlaySound(SoundType.Button);
		isPause = true;
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
		yield return new WaitForSeconds(1f);
		TapjoyAndroid.showOffers();
		TapjoyAndroid.getTapPoints();
		isPause = false;
	}
	
	public virtual void  OnButtonGunStrike (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonGunStrike()");
		// Index 4 is the store-page link. It is empty when the operator channel matched none of
		// those listed, and that same string is passed to tracking.
		Application.OpenURL(webURL[4]);
		FlurryUtil.FlurryWebLink(webURL[4]);
	}
	
	public virtual void  OnButtonFacebook (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonFacebook()");
		// Each link button opens its webURL entry and logs the same string through FlurryUtil.
		Application.OpenURL(webURL[0]);
		FlurryUtil.FlurryWebLink(webURL[0]);
	}
	
	public virtual void  OnButtonTwitter (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("MainMenuHandler OnButtonTwitter()");
		Application.OpenURL(webURL[1]);
		FlurryUtil.FlurryWebLink(webURL[1]);
	}
	
	public virtual void  OnButtonMail (GameObject gameObject)
	{
		if(Debug.isDebugBuild)Debug.Log("HelpHandler OnButtonMail()");
		ConstInstance.PlaySound(SoundType.Button);
		Application.OpenURL(webURL[2]);	
		FlurryUtil.FlurryWebLink(webURL[2]);
	}
}
