using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's state: build flags, settings, player and shop data, level progress and the scene
/// selection. Kept across scene loads with its LevelLoadFade child; saved through
/// PreviewLabs.PlayerPrefs, one comma-separated record of numbers per StoreDataType.
/// </summary>
[System.Serializable]
public class ConstInstance : MonoBehaviour
{
	public static ConstInstance instance;
	public LevelLoadFade levelLoadFade;
	/// <summary>Indexed by SoundIdx.</summary>
	public AudioClip[] soundClips;

	// Build settings, fixed in this build (a Taiwan alpha test, version 0.1).
	public static Local buildLocal = Local.zh_TW;
	public static OperatorChannel operatorChannel = OperatorChannel.AndroidMarket;
	public static string bundleVersion = "0.1";
	public static string bundleVersionCode = "1";
	public static bool isPaidVersion, isXperiaPlayPaid, isBetaVersion, showAdMobDebug;
	// This Android build uses the AppBrain cross-promotion and the Tapjoy offer wall; the others are off.
	public static bool useAppBrain = true, useTapJoy = true;
	public static bool useAdMob, useAdwo, useUmeng, useUmengExchange, useDianJinOfferBanner, useDianJinOfferWall,
		useYijifenOfferWall, useTNKOfferWall, useSMAAD, useFlurry, useGCM;

	// Session state.
	public static bool isFadeLoadingLevel, isFlurryInit, isShowingAppBrain, openStorefromGame, openTrainingfromStore;
	public static bool DebugMode, unDeadMode, dynamicMode;
	public static string beforeSceneName = "";
	public static GameMode gameMode = GameMode.Campaign;
	public static GameControlBase gameControl;
	public static int mainLevelSelectIndex, subLevelSelectIndex, GunShopTryTabIndex;
	public static int[] GunShopTryItemIndex;

	// Saved data.
	public static PlayerInfo playerInfo;
	/// <summary>[tab][item][0 equipment id (row of LevelData.ItemFullData[tab]), 1 status, 2 ammo,
	/// 3 damage, 4 magazine, 5 recoil, 6 reload, 7 load, 8 sniper, 9 grenade]</summary>
	public static int[][][] StoreItemData;
	/// <summary>[0][chapter] unlock flag, [1][chapter] stars needed to open it (the unlock_NNN
	/// hints of LevelTabHandler).</summary>
	public static int[][] MainLevelData;
	/// <summary>[chapter][stage][0 unlock flag, 1 best stars, 2 best score]</summary>
	public static int[][][] CampaignLevelData;
	/// <summary>Counts survived missions down for the rating pop-up.</summary>
	public static int currentPassingCount;
	static int[] gameSetting;
	/// <summary>[tab][item]: the shop status the player was last reminded of, -1 for none.</summary>
	static int[][] gunRemind;
	static int audioVolume;
	static Dictionary<string, string> staged = new Dictionary<string, string>();
	static StoreDataType[] records = {StoreDataType.GameSettings, StoreDataType.StageStatus, StoreDataType.LevleStatus,
		StoreDataType.PlayerInfo, StoreDataType.Equipments, StoreDataType.GunRemind, StoreDataType.Rating};

	/// <summary>
	/// Alpha trial gate, fixed in the build: the title notice says only some levels are open.
	/// Chapter 0 is the range, 1 and 2 the first two campaign sets; chapters 3-7 repeat chapter 2's
	/// stage list ("lv2".."lv6" in LevelResourceLoader) and stay closed.
	/// </summary>
	const int LastOpenChapter = 2;

	static ConstInstance() { newGame(); }

	public virtual void Awake()
	{
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		if(levelLoadFade == null) levelLoadFade = GetComponentInChildren(typeof(LevelLoadFade)) as LevelLoadFade;
		// A run starts with a clean session, then the saved data over a new game's.
		isFadeLoadingLevel = isFlurryInit = isShowingAppBrain = openStorefromGame = openTrainingfromStore = false;
		DebugMode = unDeadMode = dynamicMode = isBetaVersion = false;
		mainLevelSelectIndex = subLevelSelectIndex = GunShopTryTabIndex = 0;
		beforeSceneName = "";
		gameMode = GameMode.Campaign;
		gameControl = null;
		staged.Clear();
		newGame();
		foreach(StoreDataType type in records) {
			if(!PreviewLabs.PlayerPrefs.HasKey(type.ToString())) continue;
			string[] values = PreviewLabs.PlayerPrefs.GetString(type.ToString(), "").Split(',');
			List<int[]> rows = recordRows(type);
			int n = 0;
			foreach(int[] row in rows)
				for(int j = 0; j < row.Length && n < values.Length; j++, n++) row[j] = num(values[n]);
			if(type == StoreDataType.PlayerInfo) {
				playerInfo.cash = rows[0][0];
				playerInfo.coin = rows[0][1];
				playerInfo.showHelpCnt = rows[0][2];
			}
			if(type == StoreDataType.Rating) currentPassingCount = rows[0][0];
		}
		GunShopTryItemIndex = (int[])playerInfo.EquipmentIndex.Clone();
		audioVolume = gameSetting[(int)GameSetting.SoundVolume];
	}

	/// <summary>The state of a new game, from LevelData and the PlayerInfo defaults.</summary>
	static void newGame()
	{
		// GameSetting order: touch control, sensitivities 50 (degree 5), full volumes, the rest 0.
		gameSetting = new int[] {1, 50, 100, 0, 0, 100, 50, 0, 0, 0};
		audioVolume = gameSetting[(int)GameSetting.SoundVolume];
		playerInfo = new PlayerInfo();
		playerInfo.cash = playerInfo.cashDefaultValue;
		playerInfo.coin = playerInfo.coinDefaultValue;
		playerInfo.showHelpCnt = playerInfo.showHelpCntDefaultValue;
		playerInfo.EquipmentIndex = System.Array.ConvertAll(playerInfo.EquipmentDefaultValue.Split(','), num);
		GunShopTryItemIndex = (int[])playerInfo.EquipmentIndex.Clone();
		string[][][] items = LevelData.ItemFullData;
		StoreItemData = new int[items.Length][][];
		gunRemind = new int[items.Length][];
		for(int t = 0; t < items.Length; t++) {
			StoreItemData[t] = new int[items[t].Length][];
			gunRemind[t] = new int[items[t].Length];
			for(int i = 0; i < items[t].Length; i++) {
				// The starting equipment is owned and equipped; weapons and grenades come with their bonus ammo.
				bool equipped = t < playerInfo.EquipmentIndex.Length && playerInfo.EquipmentIndex[t] == i;
				StoreItemData[t][i] = new int[] {i, (int)(equipped ? WEAPON_STATUS.EQUIP : WEAPON_STATUS.BUY),
					equipped && t < 3 ? num(items[t][i][LevelData.ITEM_SUBITEM_BONUS]) : 0, 0, 0, 0, 0, 0, 0, 0};
				gunRemind[t][i] = -1;
			}
		}
		string[][][] levels = LevelResourceLoader.level_name;
		int[] starsNeeded = {0, 0, 10, 25, 50, 80, 120, 150, 180};
		MainLevelData = new int[][] {new int[levels.Length], new int[levels.Length]};
		CampaignLevelData = new int[levels.Length][][];
		for(int c = 0; c < levels.Length; c++) {
			MainLevelData[1][c] = c < starsNeeded.Length ? starsNeeded[c] : int.MaxValue;
			MainLevelData[0][c] = MainLevelData[1][c] == 0 ? 1 : 0;
			CampaignLevelData[c] = new int[levels[c].Length][];
			for(int s = 0; s < levels[c].Length; s++)
				CampaignLevelData[c][s] = new int[] {(s == 0) ? MainLevelData[0][c] : 0, 0, 0};
		}
		currentPassingCount = 5;
	}

	static int num(string s)
	{
		int value;
		int.TryParse(s, out value);
		return value;
	}

	/// <summary>The arrays a record is made of, in saved order.</summary>
	static List<int[]> recordRows(StoreDataType type)
	{
		List<int[]> rows = new List<int[]>();
		switch(type) {
			case StoreDataType.GameSettings: rows.Add(gameSetting); break;
			case StoreDataType.StageStatus: rows.Add(MainLevelData[0]); break;
			case StoreDataType.LevleStatus: foreach(int[][] chapter in CampaignLevelData) rows.AddRange(chapter); break;
			case StoreDataType.PlayerInfo:
				rows.Add(new int[] {playerInfo.cash, playerInfo.coin, playerInfo.showHelpCnt});
				rows.Add(playerInfo.EquipmentIndex);
				break;
			case StoreDataType.Equipments: foreach(int[][] tab in StoreItemData) rows.AddRange(tab); break;
			case StoreDataType.GunRemind: rows.AddRange(gunRemind); break;
			case StoreDataType.Rating: rows.Add(new int[] {currentPassingCount}); break;
		}
		return rows;
	}

	/// <summary>Stages the current values of a record (or drops a staged one); writeFile saves them.</summary>
	public static void storeData(StoreDataType type, bool isStage)
	{
		List<int[]> rows = recordRows(type);
		if(!isStage || rows.Count == 0) {
			staged.Remove(type.ToString());
			return;
		}
		List<string> values = new List<string>();
		foreach(int[] row in rows)
			foreach(int value in row) values.Add(value.ToString());
		staged[type.ToString()] = string.Join(",", values.ToArray());
	}

	public static void writeFile()
	{
		foreach(KeyValuePair<string, string> record in staged) PreviewLabs.PlayerPrefs.SetString(record.Key, record.Value);
		staged.Clear();
		PreviewLabs.PlayerPrefs.Flush();
	}

	//-- sound
	/// <summary>Puts the SoundIdx clip on this object's AudioSource at the applied volume; nothing is played
	/// here (a development build names the sound).</summary>
	public static void PlaySound(SoundIdx index)
	{
		if(instance == null || audioVolume <= 0) return;
		if(Debug.isDebugBuild) Debug.Log("sound " + index);
		if(instance.soundClips == null || index < 0 || (int)index >= instance.soundClips.Length) return;
		AudioSource source = instance.GetComponent(typeof(AudioSource)) as AudioSource;
		if(source != null) source.clip = instance.soundClips[(int)index];
	}

	public static void PlaySound(SoundType type)
	{
		PlaySound((SoundIdx)type);
	}

	//-- settings (GameSetting layout)
	public static int[] getGameSetting() { return (int[])gameSetting.Clone(); }

	/// <summary>Accepts the options page's values and saves them at once.</summary>
	public static void updateGameSetting(int[] temp_GameSetting)
	{
		gameSetting = (int[])temp_GameSetting.Clone();
		setAudioVolume(getAudioVolume());
		setMusicVolume(getMusicVolume());
		storeData(StoreDataType.GameSettings, true);
		writeFile();
	}

	public static int getAudioVolume() { return gameSetting[(int)GameSetting.SoundVolume]; }
	public static int getMusicVolume() { return gameSetting[(int)GameSetting.MusicVolume]; }
	/// <summary>Applies a volume (0..100) without storing it.</summary>
	public static void setAudioVolume(int volume) { audioVolume = volume; }

	public static void setMusicVolume(int volume)
	{
		MusicObject music = FindObjectOfType(typeof(MusicObject)) as MusicObject;
		if(music != null) music.setVolume(volume / 100f);
	}

	public static Game_Control getControlMode() { return (Game_Control)gameSetting[(int)GameSetting.ControlMode]; }

	/// <summary>Degree 0..10 from the slider's 0..100 of the current control mode.</summary>
	public static int getControlSensitivity()
	{
		return gameSetting[(int)(getControlMode() == Game_Control.Touch ? GameSetting.TouchSensitivity : GameSetting.RelativeSensitivity)] / 10;
	}

	public static int getShakeLevel()
	{
		return gameSetting[(int)(getControlMode() == Game_Control.Touch ? GameSetting.TouchShakeLevel : GameSetting.RelativeAccuracyLevel)];
	}

	public static Effect_Level getEffectLevel() { return (Effect_Level)gameSetting[(int)GameSetting.EffectLevel]; }

	//-- debug page
	/// <summary>The hidden debug page opens only in a development build.</summary>
	public static bool checkDebugMode() { return Debug.isDebugBuild; }
	public static void setDebug(bool isDebug) { DebugMode = isDebug; }

	/// <summary>Unlocks every stage of the open chapters, or locks them back to a new game's flags.</summary>
	public static void UnlockAllStage(bool isUnlock)
	{
		for(int c = 0; c < CampaignLevelData.Length; c++) {
			if(!VersionLevelCheck(c)) continue;
			MainLevelData[0][c] = (isUnlock || MainLevelData[1][c] == 0) ? 1 : 0;
			for(int s = 0; s < CampaignLevelData[c].Length; s++)
				CampaignLevelData[c][s][0] = (isUnlock || s == 0) ? MainLevelData[0][c] : 0;
		}
		storeData(StoreDataType.StageStatus, true);
		storeData(StoreDataType.LevleStatus, true);
	}

	//-- player
	public static PlayerInfo getPlayerInfo() { return playerInfo; }
	public static GameControlBase GCB() { return gameControl; }
	public static int getPlayerCash() { return playerInfo.cash; }
	public static int getPlayerCoin() { return playerInfo.coin; }
	// set... adjust only; update... also stage the record.
	public static void setPlayerCash(int cash) { playerInfo.updatePlayerCash(cash); }
	public static void setPlayerCoin(int coin) { playerInfo.updatePlayerCoin(coin); }

	public static void updatePlayerCash(int cash)
	{
		playerInfo.updatePlayerCash(cash);
		storeData(StoreDataType.PlayerInfo, true);
	}

	public static void updatePlayerCoin(int coin)
	{
		playerInfo.updatePlayerCoin(coin);
		storeData(StoreDataType.PlayerInfo, true);
	}

	/// <summary>Writes the mission's ammo back to the shop data; true when some weapon can be refilled.</summary>
	public static bool updateEquipmentInfo()
	{
		bool needAmmo = playerInfo.updateEquipmentInfo();
		storeData(StoreDataType.Equipments, true);
		return needAmmo;
	}

	public static int getEquipmentIndex(int kind) { return playerInfo.EquipmentIndex[kind]; }
	public static int getLevelDataEquipmentID(int kind) { return getLevelDataEquipmentID(kind, playerInfo.EquipmentIndex[kind]); }
	/// <summary>The ItemFullData row of a shop item, -1 for no item.</summary>
	public static int getLevelDataEquipmentID(int kind, int storeIndex) { return storeIndex < 0 ? -1 : StoreItemData[kind][storeIndex][0]; }

	public static bool getIsTrainigMiniGameMode() { return gameMode >= GameMode.Training; }

	//-- shop item upgrades and modules
	static int item(int kind, int index, int column) { return index < 0 ? 0 : StoreItemData[kind][index][column]; }
	static void setItem(int kind, int index, int column, int value) { if(index >= 0) StoreItemData[kind][index][column] = value; }
	public static int getStoreItemDataDamage(int typeIndex, int itemIndex) { return item(typeIndex, itemIndex, 3); }
	public static int getStoreItemDataMagazineCount(int typeIndex, int itemIndex) { return item(typeIndex, itemIndex, 4); }
	public static int getStoreItemDataMagazineCountState(int equip_kind, int store_item_idx) { return item(equip_kind, store_item_idx, 4); }
	public static int getStoreItemDataRecoil(int typeIndex, int itemIndex) { return item(typeIndex, itemIndex, 5); }
	public static int getStoreItemDataRecoilState(int equip_kind, int store_item_idx) { return item(equip_kind, store_item_idx, 5); }
	public static int getStoreItemDataReload(int weaponMode, int itemIndex) { return item(weaponMode, itemIndex, 6); }
	public static int getStoreItemDataLoad(int weaponMode, int itemIndex) { return item(weaponMode, itemIndex, 7); }
	public static int getStoreItemDataSinperState(int equip_kind, int store_item_idx) { return item(equip_kind, store_item_idx, 8); }
	public static int getStoreItemDataGrenadeState(int equip_kind, int store_item_idx) { return item(equip_kind, store_item_idx, 9); }
	public static void setStoreItemDataDamage(int kind, int index, int value) { setItem(kind, index, 3, value); }
	public static void setStoreItemDataMagazineCount(int kind, int index, int value) { setItem(kind, index, 4, value); }
	public static void setStoreItemDataRecoil(int kind, int index, int value) { setItem(kind, index, 5, value); }
	public static void setStoreItemDataReload(int kind, int index, int value) { setItem(kind, index, 6, value); }
	public static void setStoreItemDataLoad(int kind, int index, int value) { setItem(kind, index, 7, value); }
	public static void setStoreItemDataSinper(int kind, int index, int value) { setItem(kind, index, 8, value); }
	public static void setStoreItemDataGrenade(int kind, int index, int value) { setItem(kind, index, 9, value); }

	//-- reminders
	/// <summary>An unlocked item not yet bought, affordable now, that the player was not reminded of.</summary>
	static bool isNewGun(int tab, int index)
	{
		string[] data = LevelData.ItemFullData[tab][StoreItemData[tab][index][0]];
		int money = num(data[LevelData.ITEM_USE_COIN]) == 1 ? playerInfo.coin : playerInfo.cash;
		return gunRemind[tab][index] == -1 && StoreItemData[tab][index][1] == (int)WEAPON_STATUS.BUY
			&& data[LevelData.ITEM_LOCKED] != "0" && money >= num(data[LevelData.ITEM_COST]);
	}

	/// <summary>Per shop tab, whether it holds a new gun; a fresh array the caller may change.</summary>
	public static bool[] getGunRemindState()
	{
		bool[] state = new bool[StoreItemData.Length];
		for(int t = 0; t < StoreItemData.Length; t++)
			for(int i = 0; i < StoreItemData[t].Length; i++) state[t] |= isNewGun(t, i);
		return state;
	}

	public static void setGunRemindData(int tabIndex, int itemIndex, int status) { gunRemind[tabIndex][itemIndex] = status; }

	/// <summary>Marks every current new gun as reminded (the shop has shown them).</summary>
	public static void setAllNewGunRemindData()
	{
		for(int t = 0; t < StoreItemData.Length; t++)
			for(int i = 0; i < StoreItemData[t].Length; i++)
				if(isNewGun(t, i)) gunRemind[t][i] = StoreItemData[t][i][1];
	}

	/// <summary>True when an equipped weapon with paid ammo is below its ammo limit.</summary>
	public static bool checkBuyBulletRemind()
	{
		for(int i = 0; i < 3; i++) {
			int index = playerInfo.EquipmentIndex[i];
			if(index < 0) continue;
			string[] data = LevelData.ItemFullData[i][StoreItemData[i][index][0]];
			if(num(data[LevelData.ITEM_SUBITEM_COST]) != 0 && StoreItemData[i][index][2] < num(data[LevelData.ITEM_SUBITEM_LIMIT])) return true;
		}
		return false;
	}

	//-- levels
	public static bool VersionLevelCheck(int x) { return x >= 0 && x <= LastOpenChapter; }

	public static Vector2 getCurrentLevel() { return new Vector2(mainLevelSelectIndex, subLevelSelectIndex); }

	public static void setLevelIndex(Vector2 level)
	{
		mainLevelSelectIndex = (int)level.x;
		subLevelSelectIndex = (int)level.y;
	}

	public static string getCurrentLevelString() { return mainLevelSelectIndex + "-" + (subLevelSelectIndex + 1); }

	/// <summary>The stage after the current one if it is unlocked, else Vector2.zero.</summary>
	public static Vector2 getNextLevel()
	{
		int c = mainLevelSelectIndex, s = subLevelSelectIndex + 1;
		if(s >= CampaignLevelData[c].Length) {
			c++;
			s = 0;
		}
		if(c >= CampaignLevelData.Length || MainLevelData[0][c] == 0 || CampaignLevelData[c][s][0] == 0) return Vector2.zero;
		return new Vector2(c, s);
	}

	static int totalStars()
	{
		int stars = 0;
		foreach(int[][] chapter in CampaignLevelData)
			foreach(int[] stage in chapter) stars += stage[1];
		return stars;
	}

	public static string getAllStageStar() { return "" + totalStars(); }

	/// <summary>Stars for a score: one per star total of the stage's EvaluateScore row that it
	/// reaches. The best is kept.</summary>
	public static int updateEvaluateLevel(int total)
	{
		int[] score = LevelData.EvaluateScore[mainLevelSelectIndex][subLevelSelectIndex];
		int stars = 0;
		for(int i = (int)EvaluateScoreRule.Star1Score; i <= (int)EvaluateScoreRule.Star3Score; i++)
			if(total >= score[i]) stars++;
		int[] stage = CampaignLevelData[mainLevelSelectIndex][subLevelSelectIndex];
		stage[1] = Mathf.Max(stage[1], stars);
		storeData(StoreDataType.LevleStatus, true);
		return stars;
	}

	public static string updateBestScore(int total)
	{
		int[] stage = CampaignLevelData[mainLevelSelectIndex][subLevelSelectIndex];
		stage[2] = Mathf.Max(stage[2], total);
		storeData(StoreDataType.LevleStatus, true);
		return "" + stage[2];
	}

	/// <summary>Coins paid per star.</summary>
	public static int getEvaluateCoefficient() { return 100; }

	/// <summary>
	/// After a survived mission: unlocks the next stage of the chapter and each open chapter whose
	/// star requirement is now met. Returns {character, weapon, store, level} with 1 for a new level.
	/// </summary>
	public static int[] updateLevelProgress()
	{
		int[] unlockPop = {-1, -1, -1, -1};
		int[][] chapter = CampaignLevelData[mainLevelSelectIndex];
		if(subLevelSelectIndex + 1 < chapter.Length && chapter[subLevelSelectIndex + 1][0] == 0) {
			chapter[subLevelSelectIndex + 1][0] = 1;
			unlockPop[3] = 1;
		}
		int stars = totalStars();
		for(int c = 0; c < MainLevelData[0].Length; c++) {
			if(MainLevelData[0][c] == 1 || stars < MainLevelData[1][c] || !VersionLevelCheck(c)) continue;
			MainLevelData[0][c] = 1;
			CampaignLevelData[c][0][0] = 1;
			unlockPop[3] = 1;
		}
		storeData(StoreDataType.StageStatus, true);
		storeData(StoreDataType.LevleStatus, true);
		return unlockPop;
	}
}
