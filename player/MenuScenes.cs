// The menu scenes: the main menu's buttons with the options and help pages (MainMenuButton, loaded
// over MainMenu), and the level select (GameLevelSelect) with the LevelTab and SubLevel prefabs.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Called from Scenes.Register. The two resource paths are the same strings GameLevelSelect
	/// passes to Resources.Load, so they are registered under exactly those names.
	/// </summary>
	static partial void RegisterMenus()
	{
		EngineHost.RegisterScene("MainMenuButton", MainMenuButton);
		EngineHost.RegisterScene("GameLevelSelect", GameLevelSelect);
		// Inspector fields of the level select, not loaded by path; registered to be built as assets.
		EngineHost.RegisterResource("UI/LevelTab", LevelTabPrefab);
		EngineHost.RegisterResource("UI/SubLevel", SubLevelPrefab);
	}

	/// <summary>A button: an object whose UIButtonMessage sends functionName to target.</summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		return Message(Obj(name, parent), target, functionName);
	}

	/// <summary>
	/// Each call adds another UIButtonMessage rather than reusing one, so calling it twice on an
	/// object makes one click reach two targets. Group and Tabs rely on this. It returns the button
	/// so calls can be chained, as Button does.
	/// </summary>
	static GameObject Message(GameObject button, GameObject target, string functionName)
	{
		var message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	/// <summary>
	/// The slider reports its changes by calling functionName on receiver, so the handler method
	/// named here must exist on a component of receiver.
	/// </summary>
	static UISlider Slider(string name, GameObject parent, GameObject receiver, string functionName)
	{
		var slider = Obj(name, parent).AddComponent<UISlider>();
		slider.eventReceiver = receiver;
		slider.functionName = functionName;
		return slider;
	}

	/// <summary>A group of toggles tinted by ButtonGroupHandler; each also tells receiver.</summary>
	static ButtonGroupHandler Group(string name, GameObject parent, GameObject receiver, string functionName, params string[] toggles)
	{
		// Tabs has one entry per toggle name, in the order given. For example, ("Relative",
		// "Touch") gives Tabs[0] = Relative and Tabs[1] = Touch. With no names, Tabs is an empty
		// array.
		var group = Obj(name, parent).AddComponent<ButtonGroupHandler>();
		group.Tabs = new GameObject[toggles.Length];
		for (int i = 0; i < toggles.Length; i++)
		{
			// The first message goes to the group's own OnClick and is added before the receiver's
			// message, so each toggle carries two messages.
			group.Tabs[i] = Button(toggles[i], group.gameObject, group.gameObject, "OnClick");
			group.Tabs[i].AddComponent<UISprite>();
			Message(group.Tabs[i], receiver, functionName);
		}
		return group;
	}

	/// <summary>A tab strip (TabHandler) showing one of views (ViewGroupHandler).</summary>
	static TabHandler Tabs(string name, GameObject parent, GameObject[] views, params string[] tabs)
	{
		// TabHandler and ViewGroupHandler share the strip object. The view group holds the tab
		// handler and the views array, so the view shown follows the focused tab.
		GameObject strip = Obj(name, parent);
		var tabHandler = strip.AddComponent<TabHandler>();
		var viewGroup = strip.AddComponent<ViewGroupHandler>();
		viewGroup.tabHandler = tabHandler;
		viewGroup.viewGroups = views;
		// All three tab arrays are sized from tabs, so their indices line up.
		tabHandler.Tabs = new GameObject[tabs.Length];
		tabHandler.TabFocusSpriteName = new string[tabs.Length];
		tabHandler.TabNormalSpriteName = new string[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			// Both messages on each tab target the strip itself: OnClick and then OnClickTab.
			tabHandler.Tabs[i] = Button(tabs[i], strip, strip, "OnClick");
			tabHandler.Tabs[i].AddComponent<UISprite>();
			Message(tabHandler.Tabs[i], strip, "OnClickTab");
		}
		return tabHandler;
	}

	/// <summary>The main menu panel holds its handler, so the back key quits only while it shows;
	/// the option and help pages are panels of their own, hidden until opened.</summary>
	static void MainMenuButton()
	{
		// The menu and its UIPanel sit at the scene root. The handler holds the panel it shows and
		// hides.
		var menu = Obj("MainMenuPanel", null);
		var handler = menu.AddComponent<MainMenuHandler>();
		handler.mainMenuPanel = menu.AddComponent<UIPanel>();
		Button("PlayGame", menu, menu, "OnButtonPlayGame");
		Button("Option", menu, menu, "OnButtonOption");
		Button("Help", menu, menu, "OnButtonHelp");
		Button("QuitGame", menu, menu, "OnButtonQuitGame");
		Button("Facebook", menu, menu, "OnButtonFacebook");
		Button("Mail", menu, menu, "OnButtonMail");
		Button("GunStrike", menu, menu, "OnButtonGunStrike");
		// UIButton is added after Button, so the handler keeps the button component while the
		// object's message still sends OnButtonTwitter.
		handler.twitter = Button("Twitter", menu, menu, "OnButtonTwitter").AddComponent<UIButton>();
		// webURL[1] is the Weibo page in a zh_CN build.
		handler.weibo = Button("Weibo", menu, menu, "OnButtonTwitter").AddComponent<UIButton>();
		handler.moreGame = Button("MoreGame", menu, menu, "OnButtonMoreGame").AddComponent<UIButton>();
		handler.moreCash = Button("MoreCash", menu, menu, "OnButtonMoreCash").AddComponent<UIButton>();
		// OptionPage receives the menu object, while HelpPage receives the handler, matching the
		// field types each page holds.
		handler.optionHandler = OptionPage(menu);
		handler.helpHandler = HelpPage(handler);
	}

	/// <summary>
	/// The page is a separate root panel. Its groups and sliders all report to the page object,
	/// where OptionHandler receives them. Views 0, 1 and 2 hold the Control, Effect and Profile
	/// widgets, in the same order as the tab names.
	/// </summary>
	static OptionHandler OptionPage(GameObject prePage)
	{
		var page = Obj("OptionPanel", null);
		var option = page.AddComponent<OptionHandler>();
		option.optionPanel = page.AddComponent<UIPanel>();
		option.prePageObject = prePage;
		GameObject[] views = {Obj("ControlView", page), Obj("EffectView", page), Obj("ProfileView", page)};
		option.tabHandler = Tabs("OptionTabs", page, views, "Control", "Effect", "Profile");
		// Toggle order is the stored value: Game_Control, off/on, Effect_Level.
		option.control_Mode = Group("control_Mode", views[0], page, "OnButtonMode", "Relative", "Touch");
		option.control_Sensitivity = Slider("control_Sensitivity", views[0], page, "OnSliderSensitivity");
		option.control_AntiShake = Group("control_AntiShake", views[0], page, "OnButtonAntiShake", "AntiShakeOff", "AntiShakeOn");
		option.control_AntiShake_Label = Obj("control_AntiShake_Label", views[0]).AddComponent<UISprite>();
		option.effect_Level = Group("effect_Level", views[1], page, "OnButtonEffect", "Normal", "High", "Low");
		option.effect_Sound = Slider("effect_Sound", views[1], page, "OnSliderSound");
		option.effect_Music = Slider("effect_Music", views[1], page, "OnSliderMusic");
		option.profile_Country = Group("profile_Country", views[2], page, "OnButtonCountry", "Country");
		option.profile_CloudSave = Group("profile_CloudSave", views[2], page, "OnButtonCloudSave", "CloudSaveOff", "CloudSaveOn");
		Button("Accept", page, page, "OnButtonAccept");
		Button("Cancel", page, page, "OnButtonCancel");
		Button("Back", page, page, "OnButtonBack");
		// Wire runs after the explicit assignments because it skips fields that already hold an
		// object. Only the remaining GameObject and widget fields get fresh children named after
		// the field.
		Wire(option);
		// Deactivating comes last, so every child built above, including Wire's, starts hidden
		// with the page.
		page.SetActive(false);
		return option;
	}

	/// <summary>
	/// The Mail button sits in the Credits view (views[2]) but sends to the page, so HelpHandler
	/// receives it.
	/// </summary>
	static HelpHandler HelpPage(MainMenuHandler menu)
	{
		var page = Obj("HelpPanel", null);
		var help = page.AddComponent<HelpHandler>();
		help.helpPanel = page.AddComponent<UIPanel>();
		help.mainMenuHandler = menu;
		GameObject[] views = {Obj("ControlHelp", page), Obj("ItemsHelp", page), Obj("CreditsHelp", page)};
		help.tabHandler = Tabs("HelpTabs", page, views, "Control", "Items", "Credits");
		Button("Mail", views[2], page, "OnButtonMail");
		Button("Back", page, page, "OnButtonBack");
		page.SetActive(false);
		return help;
	}

	static void GameLevelSelect()
	{
		// Add also wires GameLevelSelectMain's unset fields. Store and Back send to that same
		// object.
		var main = Add<GameLevelSelectMain>("GameLevelSelect", null);
		Button("Store", main.gameObject, main.gameObject, "openStore");
		Button("Back", main.gameObject, main.gameObject, "openMainMenu");

		var levels = Obj("LevelTabs", null).AddComponent<LevelTabHandler>();
		var stages = Obj("SubLevels", null).AddComponent<SubLevelHandler>();
		var camera = Obj("LevelCamera", null);
		camera.AddComponent<Camera>();
		// The draggable camera and the Camera share one root object. The handler holds the
		// draggable part.
		levels.viewCamera = camera.AddComponent<UIDraggableCamera>();
		levels.LevelTabPrefab = (GameObject)Resources.Load("UI/LevelTab");
		levels.subLevelHandler = stages;
		levels.gameLevelSelectMain = main;
		levels.levelLockTip = Obj("levelLockTip", levels.gameObject);
		levels.levelLockText = Obj("levelLockText", levels.levelLockTip).AddComponent<UISprite>();
		levels.playButton = Button("Play", levels.gameObject, levels.gameObject, "OnClickPlay").AddComponent<UIButton>();
		// As in OptionPage, Wire comes after the fields set by hand so those are kept.
		Wire(levels);

		stages.subLevelPrefab = (GameObject)Resources.Load("UI/SubLevel");
		// Levels and stages hold references to each other, so neither handler needs a lookup.
		stages.levelTabHandler = levels;
		stages.uiTable = stages.gameObject.AddComponent<UITable>();
	}

	/// <summary>A chapter tab: LevelTabHandler points its message at itself and adds one to SubLevelHandler.</summary>
	static Object LevelTabPrefab()
	{
		// The message gets no target here. Only its function name is fixed, and UIDragCamera lets
		// a drag on the tab move the camera.
		var tab = Obj("LevelTab", null).AddComponent<LevelTab>();
		tab.gameObject.AddComponent<UIDragCamera>();
		tab.gameObject.AddComponent<UIButtonMessage>().functionName = "OnClickTab";
		tab.gameObject.AddComponent<TabArrowHandler>();
		Wire(tab);
		return tab.gameObject;
	}

	static Object SubLevelPrefab()
	{
		// Wire skips starSprite because an array is not a widget type, so the loop fills it. Slot
		// 0 becomes child "star1", slot 1 "star2", and so on, for as many slots as the array
		// already has.
		var stage = Obj("SubLevel", null).AddComponent<SubLevel>();
		stage.gameObject.AddComponent<UIButtonMessage>().functionName = "OnClickItem";
		Wire(stage);
		for (int i = 0; i < stage.starSprite.Length; i++)
			stage.starSprite[i] = Obj("star" + (i + 1), stage.gameObject).AddComponent<UISprite>();
		return stage.gameObject;
	}
}
