/*
 * Fills in and shows the end-of-stage result screen. updateResults turns the args array into row
 * values and points using the stage's EvaluateScore coefficients, awards stars, best score and
 * coins, updates level progress and saves. The buttons then retry, load the next level, open level
 * select or the gun shop, or show the in-game store. showAD creates one ad viewer on first use,
 * picked by ConstInstance flags, and shows or hides its banner only when the requested state
 * changes. isPause stops the back-key check in Update once a scene change has begun.
 */
using UnityEngine;

public class GameResultHandler : MonoBehaviour {

	public UILabel StageNameText;
	public UILabel GameResultText;
	
	public UISprite[] ArgText = new UISprite[8];
	public UILabel[] Value1Text = new UILabel[8];
	public UILabel[] Value2Text = new UILabel[6];
	public UILabel[] Value3Text = new UILabel[1];
	
	public UISprite[] Stars = new UISprite[3];
	public UISprite[] Alerts = new UISprite[2];
	public UIButton BuyAmmoButton;
	public UIButton PlayNextButton;
	
	public UIPanel resultPanel;
	
	public GameControl gameControl;
	public GamePauseHandler gamePauseHandler;
	public GameStoreHandler gameStoreHandler;
	
	private float PopUpHandleTime = 0.75f;
	private float WaitPopUpTime;
	
	private Vector2 currentLevel;
	
	[HideInInspector]
	public bool isStageChanged = false;
	
	[HideInInspector]
	public bool isShowNextLevel = false;
	[HideInInspector]
	public bool isShowUnlockPop = false;
	//0 character
	//1 weapon
	//2 newStore
	//3 newLevel
	private int[] unlockPop = new int[] {-1, -1, -1, -1};
	[HideInInspector]
	public bool isShowRatingPop = false;
	/// <summary>
	/// Starts as null, so the first showAD call goes through whether it asks for true or false.
	/// </summary>
	private object isShowAD = null;

	private bool isPause = false;

	private object adViewer = null;

	private int lastFingerId = -1;
	private int lastFocusId = -1;
	private int[] ScoreWeight = new int[] {100, 100, 50, 50};
	private int HurtScoreUpBound = 10000;
	
	public virtual void Awake()
	{
		if(Debug.isDebugBuild)
			Debug.Log("Awake GameResultHandler");
	}
	
	public virtual void Start () {
	}
	
	public virtual void showGameResult(bool isShow)
	{
		// Shows or hides the result panel and the ad together. On show, the alert icons are
		// refreshed as well.
		showGameResult(isShow, isShow);
		
		if(isShow)
		{
			updateNewGUITexture();
		}
	}
	
	public virtual void showGameResult(bool isShowResult, bool isShowAD)
	{
		resultPanel.gameObject.SetActive(isShowResult);
		showAD(isShowAD);
	}
	
	public virtual void showAD(object isShow) {
		// Boxed bools compare by value here. For example, a second showAD(false) in a row returns
		// at once.
		if(Equals(isShowAD, isShow))
			return;
		
		isShowAD = isShow;

		// Only one viewer is ever created: the first flag found set, in the order tested. If no
		// flag is set, adViewer stays null and no ad is shown.
		if (adViewer == null) {
			if (ConstInstance.useAdMob == true) {
				adViewer = new AdMobViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			} else if (ConstInstance.useAdwo == true) {
				adViewer = new AdwoViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			} else if (ConstInstance.useUmeng == true) {
				adViewer = new UmengViewer((int)ConstInstance.operatorChannel, (int)ConstInstance.buildLocal, false);
			} else if (ConstInstance.useDianJinOfferBanner) {
				adViewer = new DianJinViewer();
			}
		}
		if (adViewer != null) {
			if (ConstInstance.useAdMob == true) {
				(adViewer as AdMobViewer).setupAds((bool)isShow, AdSize.Default, ConstInstance.showAdMobDebug);
			} else if (ConstInstance.useAdwo == true) {
				(adViewer as AdwoViewer).setupAds((bool)isShow, AdSize.Default, ConstInstance.showAdMobDebug);
			} else if (ConstInstance.useUmeng == true) {
				(adViewer as UmengViewer).setupAds((bool)isShow, AdSize.Default, ConstInstance.showAdMobDebug);
			} else if (ConstInstance.useDianJinOfferBanner) {
				(adViewer as DianJinViewer).setupAds((bool)isShow, AdSize.Default, ConstInstance.showAdMobDebug);
			}
		}
	}
	
	public virtual void Reset() {
		lastFingerId = -1;
	}
	
	public virtual void Update () {
	
		if(isPause)
			return;
	
		// A back press leaves for level select. openLevelSelect sets isPause, so later frames stop
		// checking.
		bool isBack = Paladin.Util.Utility.onBack_check();	
		if(isBack)
		{
			
			openLevelSelect();
		}
	}
	
	/// <summary>
	/// Reads args at 0, 1, 2, 4, 5, 6, 8 and 9. Row 1 shows args[2]. Accuracy is args[1] over
	/// args[4]. Row 3 shows args[4]. Row 4 shows args[0] (args[8] in Hunting). Row 5 shows args[8]
	/// and args[9]. args[6] is the base coin count.
	/// </summary>
	public virtual void updateResults(int[] args, bool isDead) {
		
		// Main index, then sub index plus one. For example, main 2 and sub 0 give "2-1".
		StageNameText.text = ConstInstance.mainLevelSelectIndex + "-" + (ConstInstance.subLevelSelectIndex + 1);
		
		switch(ConstInstance.gameMode)
		{
			case GameMode.Campaign:
			case GameMode.Assault:
			case GameMode.Survival:
				break;
			case GameMode.Hostage:
				ArgText[1].spriteName = "result_font_hostages saved";
				ArgText[1].MakePixelPerfect();
				break;
			case GameMode.VIP:
				ArgText[1].spriteName = "result_font_vip hp";
				ArgText[1].MakePixelPerfect();
				break;
			case GameMode.Boss:
				ArgText[1].spriteName = "result_font_time";
				ArgText[1].MakePixelPerfect();
				break;
			case GameMode.Hunting:
				ArgText[1].spriteName = "result_font_prey";
				ArgText[1].MakePixelPerfect();
				
				ArgText[4].spriteName = "result_font_civillian dead";
				ArgText[4].MakePixelPerfect();
				ArgText[5].gameObject.SetActive(false);
				Value1Text[5].gameObject.SetActive(false);
				Value2Text[5].gameObject.SetActive(false);
				break;
		}
		
		int[] score = LevelData.EvaluateScore[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex];
		int total = 0;
		int totalByLevel = 0;
		
		Value2Text[1].text = "" + args[2];
		// In these modes the points are count × LevelCoefficient, for example 3 × 500 = 1500.
		// Other modes use args[5] as given.
		if(ConstInstance.gameMode == GameMode.Hunting || ConstInstance.gameMode == GameMode.Hostage || ConstInstance.gameMode == GameMode.VIP)
			totalByLevel = args[2] * score[(int)EvaluateScoreRule.LevelCoefficient];
		else
			totalByLevel = args[5];
		total += totalByLevel;
		Value1Text[1].text = "" + totalByLevel;
		
		// Accuracy as an integer percentage; with no bullets fired it is 0 rather than a division
		// by zero. For example 30 hits out of 40 bullets gives 75, and 2 out of 3 gives 67.
		int hitAp = (args[4]<=0)?0:Mathf.RoundToInt(((args[1]*100f)/args[4]));
		Value2Text[2].text = hitAp + "%";
		totalByLevel = hitAp * score[(int)EvaluateScoreRule.HitApCoefficient];
		total += totalByLevel;
		Value1Text[2].text = "" + totalByLevel;
		
		Value2Text[3].text = "" + args[4];
		totalByLevel = args[4] * score[(int)EvaluateScoreRule.BulletCoefficient];
		total += totalByLevel;
		Value1Text[3].text = "" + totalByLevel;
		
		// Above 100 the value is shown with a plus sign, so 120 shows "120+". Points use at most
		// 100 × LifeCoefficient. Hunting shows args[8] and scores args[9] as given.
		Value2Text[4].text = "" + ((ConstInstance.gameMode == GameMode.Hunting)?""+args[8]:((args[0]<=100)?""+args[0]:args[0]+"+"));
		totalByLevel = ((ConstInstance.gameMode == GameMode.Hunting)?args[9]:(((args[0]<=100)?args[0]:100) * score[(int)EvaluateScoreRule.LifeCoefficient]));
		total += totalByLevel;
		Value1Text[4].text = "" + totalByLevel;
		
		// Row 5 is hidden in Hunting, so its values are skipped there.
		if(ConstInstance.gameMode != GameMode.Hunting){
			Value2Text[5].text = "" + args[8];
			totalByLevel = args[9];
			total += totalByLevel;
			Value1Text[5].text = "" + totalByLevel;
		}
		
		Value1Text[7].text = "" + total;
		
		currentLevel = ConstInstance.getCurrentLevel();
		
		int evaluatelevel = 0;
		// On death the level stays 0. That means no stars, a best score update with 0, and no
		// rating coins.
		if(!isDead)
			evaluatelevel = ConstInstance.updateEvaluateLevel(total);
		
		for(int i=0; i<3; i++){
			// For example, level 2 activates stars 0 and 1 lit, and star 2 stays inactive.
			Stars[i].gameObject.SetActive(evaluatelevel > i);
			Stars[i].spriteName = (evaluatelevel <= i)?"result_star_dark":"result_star_light";
		}
		
		Value1Text[6].text = "" + ConstInstance.updateBestScore((evaluatelevel <= 0)?0:total);
		
		Value2Text[0].text = "" + args[6];
		
		int rating_coin = evaluatelevel * ConstInstance.getEvaluateCoefficient();
		
		Value3Text[0].text = "" + rating_coin;
		
		// For example, 120 coins plus 2 stars × 50 gives 220, which is then added to the player's
		// cash.
		int draw_coin = args[6] + rating_coin;
		
		Value1Text[0].text = "" + draw_coin;
		
		if(!isDead)
		{
			unlockPop = ConstInstance.updateLevelProgress();			
			isStageChanged = (unlockPop[3] == 1);
		}
		
		Vector2 nextLevel = ConstInstance.getNextLevel();
		// The next-level button is enabled only when a next level exists and passes
		// VersionLevelCheck. isShowNextLevel is never cleared here.
		if(nextLevel != Vector2.zero && ConstInstance.VersionLevelCheck((int)nextLevel.x))
		{
			PlayNextButton.isEnabled = true;
			isShowNextLevel = true;
		}else{
			PlayNextButton.isEnabled = false;
			PlayNextButton.UpdateColor(false, true);
		}
		bool isShowAlert = ConstInstance.updateEquipmentInfo();
		BuyAmmoButton.isEnabled = isShowAlert;
		if(!isShowAlert)
			BuyAmmoButton.UpdateColor(false, true);
		
		ConstInstance.playerInfo.getEquipmentInfo();
		
		ConstInstance.updatePlayerCash(draw_coin);
		
		// Only a survived stage decrements currentPassingCount and stores the rating. The save
		// runs either way.
		if(!isDead)
		{
			ConstInstance.currentPassingCount -= 1;
			ConstInstance.storeData(StoreDataType.Rating, true);
		}
		
		ConstInstance.writeFile();

	}
	
	public virtual void checkUnlockPopUp()
	{
		isShowUnlockPop = false;
	}
	
	public virtual void checkRatingPopUp() {
	}
	
	/// <summary>
	/// Runs before every scene change. It clears the last finger id, hides the ad and restores the
	/// time scale through gameControl.reset.
	/// </summary>
	public virtual void resetHandler() {
	
		Reset();
		
		showAD(false);
		
		gameControl.reset();
		
	}
	
	
	public virtual void OnClickRetry(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler OnClickRetry");
		isPause = true;
		resetHandler();
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void OnClickPlay(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler OnClickPlay");
		
		isPause = true;
		resetHandler();
		
		// The level index is advanced first, so getLevelName gives the next level's scene. A
		// different scene fades in; the same scene is reloaded.
		ConstInstance.setLevelIndex(ConstInstance.getNextLevel());
		
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler mainIndex=" + ConstInstance.mainLevelSelectIndex + ",subIndex=" + ConstInstance.subLevelSelectIndex);
	
		if(LevelResourceLoader.getLevelName() != Application.loadedLevelName)
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel( LevelResourceLoader.getLevelName() );
		else
			Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void openLevelSelect(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler openLevelSelect");
		
		openLevelSelect();
		
	}
	
	public virtual void openLevelSelect()
	{
		showAD(false);
		isPause = true;
		resetHandler();
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect");
	}
	
	public virtual void OnClickBuy(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler OnClickBuy");
		
		Reset();
		// The result panel is hidden but the ad stays on while the in-game store opens. isPause
		// stays false, so the back key still works here.
		showGameResult(false, true);
		gameStoreHandler.showGameStore(true);
	}
	
	public virtual void openStore(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		
		if(Debug.isDebugBuild)
			Debug.Log("GameResultHandler openStore");
			
		
		openStore();
	}
	
	public virtual void openStore()
	{
		showAD(false);
		isPause = true;
		resetHandler();
		// Set before the load so the flag is in place when the GunShop scene starts.
		ConstInstance.openStorefromGame = true;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop");
	}
	
	public Texture btnBuyFullGame;
	private Texture saveBtnGUITexture;
	public virtual void updateNewGUITexture()
	{
		bool[] gunRemind = ConstInstance.getGunRemindState();

		if(Alerts[1] != null)
		{
			// Needs at least four entries from getGunRemindState. The gun alert shows if any of
			// them is true.
			Alerts[1].gameObject.SetActive(gunRemind[0] || gunRemind[1] || gunRemind[2] || gunRemind[3]);
		}else if(Debug.isDebugBuild){
			Debug.LogError("Alerts is Empty!");
		}
		
		// Entry 0 is reused to hold the bullet reminder, which drives the other alert.
		gunRemind[0] = ConstInstance.checkBuyBulletRemind();
		
		if(Alerts[0] != null)
			Alerts[0].gameObject.SetActive(gunRemind[0]);
		else if(Debug.isDebugBuild){
			Debug.LogError("Alerts is Empty!");
		}
	}
}
