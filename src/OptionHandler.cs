/*
 * Runs the options screen as an edit-then-commit form over ConstInstance's integer game-setting
 * array. showPage(true) loads a fresh copy into temp_GameSetting and pushes it into the control,
 * effect and profile widgets. Each callback then writes its widget's value back into that copy,
 * and the sound and music sliders also apply volume live. Accept hands the copy to
 * ConstInstance.updateGameSetting. Back, Cancel and the device back key return through
 * OnButtonBack to the page chosen by setDisplayMode, which must be called first. A debug overlay
 * drawn in OnGUI is toggled from Update.
 */
using UnityEngine;

[System.Serializable]
public class OptionHandler : MonoBehaviour {
	public UIPanel 				optionPanel;
	public TabHandler			tabHandler;
	public GameObject			prePageObject;	
	/// <summary>
	/// Holds the handler of the page to return to, typed per displayMode; OnButtonBack casts it
	/// back using that same mode, so the two are set together through setDisplayMode.
	/// </summary>
	private object				prePageHandler;
	
	// Control
	public ButtonGroupHandler	control_Mode;
	public UISlider				control_Sensitivity;
	public UISprite				control_AntiShake_Label;
	public ButtonGroupHandler	control_AntiShake;	
	// Effect
	public ButtonGroupHandler	effect_Level;
	public UISlider				effect_Sound;
	public UISlider				effect_Music;
	// Profile
	public UIInput				profile_Name;
	public ButtonGroupHandler	profile_Country;
	public ButtonGroupHandler	profile_CloudSave;
	
	public UISprite				testBG;
	
	/// <summary>
	/// Working copy indexed by GameSetting values; it is null until InitOption runs and is replaced
	/// by a fresh copy on every show.
	/// </summary>
	private int[]				temp_GameSetting;
	private string				temp_Name;
	private bool				debugMode;
	/// <summary>
	/// Gate for UI sound cues: OnEnable clears it, and showPage sets it only after InitOption has
	/// filled the widgets, so callbacks fired while the page is being populated on first show stay
	/// silent.
	/// </summary>
	private bool				isCanPlaySound;
	
	private	OptionMode			displayMode = OptionMode.GamePage;
	
	
	public virtual void Awake () {
		
		// Debug builds start with the overlay on; release builds start with it off.
		debugMode = Debug.isDebugBuild ? true : false;
	}
	
	public virtual void OnEnable() {
		isCanPlaySound = false;
	}
	 
	public virtual void Update () {
		// A back press first closes an open debug overlay and only otherwise leaves the page; this
		// path plays no cancel sound.
		if(Paladin.Util.Utility.onBack_check()) {
			if(debugMode) {
				debugMode = false;
				testBG.gameObject.SetActive(debugMode);
			} else {
				OnButtonBack();
			}	
		} else {
			if(debugMode) return;
			
			// With two or more touches, ConstInstance.checkDebugMode is asked each frame until it
			// reports true, after which the early return above stops the checks.
			if(Input.touchCount>=2) {
				debugMode = ConstInstance.checkDebugMode();
				testBG.gameObject.SetActive(debugMode);
			}			
		}	
	}
	
	public virtual void setDisplayMode(OptionMode mode) {
		this.displayMode	= mode;
		switch (displayMode) {
			// SmallGamePage2 to 4 leave prePageHandler as it was, and OnButtonBack does nothing
			// further for them.
			case OptionMode.MainPage:		prePageHandler = prePageObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler; break;
			case OptionMode.GamePage:		prePageHandler = prePageObject.GetComponent(typeof(GamePauseHandler)) as GamePauseHandler; break;
			case OptionMode.SmallGamePage1:	prePageHandler = prePageObject.GetComponent(typeof(TrainingGamePauseHandler)) as TrainingGamePauseHandler; break;
			case OptionMode.SmallGamePage2:	
				break;
			case OptionMode.SmallGamePage3:	
				break;
			case OptionMode.SmallGamePage4:
				break;
		}
		
		if(Debug.isDebugBuild) Debug.Log("prePageHandler="+prePageHandler);
	}
	
	//-----------------------------------------------------------
	//-    Basic Method
	//-----------------------------------------------------------
	public virtual void showPage(bool isShow) {
		optionPanel.gameObject.SetActive(isShow);
		// Settings are reloaded on every show, so values edited but not accepted last time are not
		// carried over.
		if(isShow) InitOption();
		if(isShow) testBG.gameObject.SetActive(debugMode);
		isCanPlaySound = true;
	}
	
	public virtual void InitOption() {
		temp_GameSetting	= ConstInstance.getGameSetting();
		
		// Init Control Panel
		control_Mode.setTabIndex(temp_GameSetting[(int)GameSetting.ControlMode]);
		updateModeValue();
		
	   	// Init Effect Panel
		effect_Level.setTabIndex(temp_GameSetting[(int)GameSetting.EffectLevel]);
		// Volumes are stored as 0 to 100 and sliders run from 0 to 1, so a stored 75 becomes 0.75.
		effect_Sound.sliderValue = (float)temp_GameSetting[(int)GameSetting.SoundVolume]/100.0f;
		effect_Music.sliderValue = (float)temp_GameSetting[(int)GameSetting.MusicVolume]/100.0f;
		
	   	// Init social Panel
		profile_Country.setTabIndex(temp_GameSetting[(int)GameSetting.Country]);
		profile_CloudSave.setTabIndex(temp_GameSetting[(int)GameSetting.CloudSave]);
		
	}
	
	public virtual void OnButtonBack(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonBack()");
		OnButtonBack();
	}
	
	public virtual void OnButtonCancel(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonCancel()");
		ConstInstance.setAudioVolume(ConstInstance.getAudioVolume());
		ConstInstance.setMusicVolume(ConstInstance.getMusicVolume());
		OnButtonBack();
	}
	
	public virtual void OnButtonAccept(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonAccept()");
		// The working copy is committed to ConstInstance before OnButtonBack runs its volume
		// restore from ConstInstance.
		ConstInstance.updateGameSetting(temp_GameSetting);
		OnButtonBack();
	}
	
	/// <summary>
	/// Shared return path for the Back, Cancel and Accept buttons and the device back key: it hides
	/// this page, then reopens the previous page through the handler stored for the current
	/// displayMode.
	/// </summary>
	public virtual void OnButtonBack() {
		// Leaving without Accept drops the volumes the sliders applied live, as Cancel does.
		ConstInstance.setAudioVolume(ConstInstance.getAudioVolume());
		ConstInstance.setMusicVolume(ConstInstance.getMusicVolume());
		showPage(false);
		switch (displayMode) {
			case OptionMode.MainPage:		(prePageHandler as MainMenuHandler).showPage(true,true); break;
			case OptionMode.GamePage:		(prePageHandler as GamePauseHandler).showPauseMenu(true,true); break;
			case OptionMode.SmallGamePage1:	(prePageHandler as TrainingGamePauseHandler).showPauseMenu(true, true); break;
			case OptionMode.SmallGamePage2:	
				break;
			case OptionMode.SmallGamePage3:	
				break;
			case OptionMode.SmallGamePage4:
				break;
		}
	}
	
	//-----------------------------------------------------------
	//-    Game Control
	//-----------------------------------------------------------
	public virtual void OnButtonMode(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonMode()="+control_Mode.getTabIndex());
		// The mode is written first because updateModeValue reads it from temp_GameSetting to
		// choose which stored values to show.
		temp_GameSetting[(int)GameSetting.ControlMode] = control_Mode.getTabIndex();
		updateModeValue();
	}
	
	public virtual void OnButtonAntiShake(GameObject gameObject) {
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonAntiShake()="+control_AntiShake.getTabIndex());
		// The anti-shake group edits a different setting per control mode: TouchShakeLevel for
		// Touch, RelativeAccuracyLevel for any other mode.
		if(temp_GameSetting[(int)GameSetting.ControlMode]==(int)Game_Control.Touch) {
			temp_GameSetting[(int)GameSetting.TouchShakeLevel] = control_AntiShake.getTabIndex();
		} else {
			temp_GameSetting[(int)GameSetting.RelativeAccuracyLevel] = control_AntiShake.getTabIndex();
		}
	}
	
	/// <summary>
	/// The sensitivity slider and anti-shake group are shared by both control modes. This method
	/// refills them and swaps the label sprite from the values stored for the current mode.
	/// </summary>
	public virtual void updateModeValue() {
		if(temp_GameSetting[(int)GameSetting.ControlMode]==(int)Game_Control.Touch) {
			control_Sensitivity.sliderValue = (float)temp_GameSetting[(int)GameSetting.TouchSensitivity]/100.0f;
			control_AntiShake.setTabIndex(temp_GameSetting[(int)GameSetting.TouchShakeLevel]);
			control_AntiShake_Label.spriteName = "option_font_anti shake";
		} else {
			control_Sensitivity.sliderValue = (float)temp_GameSetting[(int)GameSetting.RelativeSensitivity]/100.0f;
			control_AntiShake.setTabIndex(temp_GameSetting[(int)GameSetting.RelativeAccuracyLevel]);
			control_AntiShake_Label.spriteName = "option_font_enhance accuracy";
		}
	}	
	
	public virtual void OnSliderSensitivity(float sliderValue) {
		// Calls arriving before InitOption has created the working copy are ignored.
		if(temp_GameSetting==null) return;
		
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnSliderSensitivity()="+sliderValue);
		if(temp_GameSetting[(int)GameSetting.ControlMode]==(int)Game_Control.Touch) {
			// Slider 0.0 ~ 1.0 = 0~100%
			temp_GameSetting[(int)GameSetting.TouchSensitivity] = (int)(sliderValue*100);			
		}else{
			// The cast truncates, so a slider at 0.756 stores 75.
			temp_GameSetting[(int)GameSetting.RelativeSensitivity] = (int)(sliderValue*100);			
		}
	}
		
	//-----------------------------------------------------------
	//-    Effect Control
	//-----------------------------------------------------------

	public virtual void OnButtonEffect(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonEffect()="+effect_Level.getTabIndex());
		temp_GameSetting[(int)GameSetting.EffectLevel] = effect_Level.getTabIndex();
	}
	
	public virtual void OnSliderSound(float sliderValue) {
		if(temp_GameSetting==null) return;
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnSliderSound()="+sliderValue);
		temp_GameSetting[(int)GameSetting.SoundVolume] = (int)(sliderValue*100);
		// Unlike sensitivity, volume takes effect immediately, before Accept.
		ConstInstance.setAudioVolume(temp_GameSetting[(int)GameSetting.SoundVolume]);
	}
	
	public virtual void OnSliderMusic(float sliderValue) {
		if(temp_GameSetting==null) return;
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnSliderMusic()="+sliderValue);
		temp_GameSetting[(int)GameSetting.MusicVolume] = (int)(sliderValue*100);
		ConstInstance.setMusicVolume(temp_GameSetting[(int)GameSetting.MusicVolume]);
	}	
	//-----------------------------------------------------------
	//-    Profile Control
	//-----------------------------------------------------------
	public virtual void OnButtonCountry(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonCountry()="+profile_Country.getTabIndex());
		temp_GameSetting[(int)GameSetting.Country] = profile_Country.getTabIndex();
	}
	
	public virtual void OnButtonCloudSave(GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("OptionHandler OnButtonCloudSave()="+profile_CloudSave.getTabIndex());
		temp_GameSetting[(int)GameSetting.CloudSave] = profile_CloudSave.getTabIndex();
	}	
	
	//-----------------------------------------------------------
	//-    Test Mode
	//-----------------------------------------------------------
	public virtual void OnGUI () {
		// The panel is drawn with immediate-mode GUILayout every frame, only while debugMode is
		// on.
		if(debugMode==false) return;
		
		GUILayout.Label("[Debug in All Scenes]["+Application.systemLanguage+"]["+ConstInstance.bundleVersion+"("+ConstInstance.bundleVersionCode+")]");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Debug: "+ConstInstance.DebugMode,GUILayout.Height(48))) ConstInstance.setDebug(!ConstInstance.DebugMode);
		if(GUILayout.Button("Unlock AllMap",GUILayout.Height(48))) ConstInstance.UnlockAllStage(true);
		if(GUILayout.Button("Lock AllMap",GUILayout.Height(48))) ConstInstance.UnlockAllStage(false);
		GUILayout.EndHorizontal();		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("UnDead: "+ConstInstance.unDeadMode,GUILayout.Height(48))) ConstInstance.unDeadMode = !ConstInstance.unDeadMode;
	 	if(GUILayout.Button("Reload All Bullets",GUILayout.Height(48))) {
			// Sets bulletCurrentTotal slots 0, 1 and 2 of the player info to 999.
			ConstInstance.playerInfo.bulletCurrentTotal[0] = 999;
			ConstInstance.playerInfo.bulletCurrentTotal[1] = 999;
			ConstInstance.playerInfo.bulletCurrentTotal[2] = 999;
		}			
	 	if(GUILayout.Button("Add 100000 Cash",GUILayout.Height(48))) ConstInstance.setPlayerCash(100000);	
	 	if(GUILayout.Button("Add 100000 Coin",GUILayout.Height(48))) ConstInstance.setPlayerCoin(100000);

		if(GUILayout.Button("Beta Version: "+ConstInstance.isBetaVersion,GUILayout.Height(48))) ConstInstance.isBetaVersion = !ConstInstance.isBetaVersion;		
		
		GUILayout.EndHorizontal();
		
		GUILayout.Label("[GCM]");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("registerGCM",GUILayout.Height(48))) {
			// Both GCM buttons act only when ConstInstance.useGCM is set, and they pass the
			// current debug flag to the facade before registering or unregistering.
			if(ConstInstance.useGCM) {
				GCMFacade.Instance.setDebugMode(ConstInstance.DebugMode);
				GCMFacade.Instance.registerGCM();
			}
		}		
		if(GUILayout.Button("unRegisterGCM",GUILayout.Height(48))) {
			if(ConstInstance.useGCM) {
				GCMFacade.Instance.setDebugMode(ConstInstance.DebugMode);
				GCMFacade.Instance.unregisterGCM();
			}
		}			
		GUILayout.EndHorizontal();
		
		GUILayout.Label("[Other Setting]");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Delete Current Record",GUILayout.Height(48))) 	PreviewLabs.PlayerPrefs.deleteCurrentRecord();
		if(GUILayout.Button("Delete ALL Record",GUILayout.Height(48))) 		PreviewLabs.PlayerPrefs.deleteAllRecord();
		GUILayout.EndHorizontal();
        
		if(GUILayout.Button("<< Exit Debug Page >>",GUILayout.Height(48))) {
			// Leaves the overlay the same way the back key does, hiding testBG with it.
			debugMode = false;
			testBG.gameObject.SetActive(debugMode);
		}			
	}
}
