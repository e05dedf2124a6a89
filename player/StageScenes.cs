// The stage scenes (each Stage_* map of LevelResourceLoader but the range) and the prefabs a stage
// loads: its enemy points, the camera rig that holds the game's controls and screens, the NPC and
// player models (ModeScenes.cs registers these three with what the other modes add), the weapons,
// the drop items and the banners. Art stays blank.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	const string GameLevelPath = "Prefab/Scenes/GameLevel/";
	// Where every route of the enemy points ends: an enemy standing there has its chest at the
	// middle of the screen (400, 240) and its head at (400, 260), about 12.5 units away.
	static readonly Vector3 FiringSpot = new Vector3(0f, -1f, 12.9f);
	const float FloorTop = -2.5f;

	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	static partial void RegisterStages()
	{
		foreach (string[][] chapter in LevelResourceLoader.level_name)
			foreach (string[] stage in chapter)
			{
				string map = stage[0];
				if (map == "Range_Static_001") continue;
				EngineHost.RegisterScene(LevelResourceLoader.level_name_prefix + map, () => Stage(map));
			}
		var weapons = new List<string>();
		foreach (string equipment in Enum.GetNames(typeof(EQUIPMENT))) weapons.Add("weapon_" + equipment.ToLower());
		for (int tab = 0; tab < 3; tab++)
			for (int i = 0; i < LevelData.ItemFullData[tab].Length; i++) weapons.Add(LevelData.getItemDataPrefabName(tab, i));
		foreach (string weapon in weapons)
			EngineHost.RegisterResource("prefab/weapons/" + weapon, () => Weapon(weapon));
		var items = new List<string>(LevelData.Drop_Item_Prefab);
		items.AddRange(LevelData.Drop_Item_Grenade_Prefab);
		foreach (string item in items)
			EngineHost.RegisterResource(LevelData.Drop_Item_Path + item, () => DropItemModel(item));
	}

	/// <summary>A stage: the map's ground, the music and the loader that brings in its points and the camera rig.</summary>
	static void Stage(string map)
	{
		var ground = Obj("Ground", null);
		ground.layer = Layer("Floor");
		ground.tag = map.StartsWith("Jungle") ? "Tag_Grass" : "Tag_Dust";
		Box(ground, new Vector3(0f, FloorTop - 0.5f, 30f), new Vector3(200f, 1f, 120f));
		Obj("MusicObject", null).AddComponent<MusicObject>();
		Obj("LevelResourceLoader", null).AddComponent<LevelResourceLoader>();
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		var box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>Six lift routes: each starts below the ground (step 0, where the enemies of the
	/// stage may start) and rises to the firing spot (step 1).</summary>
	static GameObject EnemyPoints(string path)
	{
		var root = Obj(path.Substring(path.LastIndexOf('/') + 1), null);
		for (int route = 1; route <= 6; route++)
		{
			var start = new Vector3((route % 3 - 1) * 2f, FloorTop - 1f, FiringSpot.z + (route - 1) / 3);
			WayPoint(root, route, 0, start, (int)(NPC_TYPE.SHORT | NPC_TYPE.MIDDLE | NPC_TYPE.LONG), (int)EnemyAI_Type.LIFT);
			WayPoint(root, route, 1, FiringSpot, 0, 0);
		}
		return root;
	}

	static void WayPoint(GameObject root, int route, int step, Vector3 position, int npcTypes, int aiTypes)
	{
		var go = Obj(string.Format("{0:0000}-{1}", route, step), root);
		go.transform.position = position;
		go.AddComponent<FollowCamera>();
		var point = go.AddComponent<EnemyWayPoint>();
		point.pointID = route;
		point.stepID = step;
		point.flags_NpcType = npcTypes;
		point.flags_AI_Type = aiTypes;
		point.flags_AI_Type_Shield = aiTypes != 0 ? (int)EnemyAI_Type_Shield.LIFT : 0;
		point.randomRange = 0f;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	static UISprite Sprite(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UISprite>();
	}

	/// <summary>A button that sends function to target when clicked.</summary>
	static UIButton Button(string name, GameObject parent, Component target, string function)
	{
		var button = Obj(name, parent).AddComponent<UIButton>();
		Message(button.gameObject, target.gameObject, function, UIButtonMessage.Trigger.OnClick);
		return button;
	}

	static void Message(GameObject button, GameObject target, string function, UIButtonMessage.Trigger trigger)
	{
		var message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.trigger = trigger;
	}

	static T Hidden<T>(T c) where T : Component
	{
		c.gameObject.SetActive(false);
		return c;
	}

	/// <summary>The camera rig: the cameras and controls of Rig, the enemies' attack zones and every
	/// screen of a stage.</summary>
	static GameObject CameraRig()
	{
		GameControl control;
		InputControl input;
		var rig = Rig(out control, out input);
		foreach (bool left in new[] { true, false })
		{
			var zone = Obj(left ? "AttackZoneLeft" : "AttackZoneRight", rig);
			zone.layer = Layer("Ignore Raycast");
			Box(zone, new Vector3(left ? -10f : 10f, 0f, 25f), new Vector3(20f, 10f, 30f)).isTrigger = true;
			var body = zone.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			zone.AddComponent<AttackColliderDetect>().isLeft = left;
		}
		// The player's body as a blast finds it (Boom_Remover): a collider the game leaves in place, at
		// the spine of the player's model (GameControlBase sets that model at -0.5, -2.47, 10.14); a
		// trigger, so the grenades the player throws past it keep their course.
		var spine = Obj("Bip001 Spine", rig);
		spine.layer = Layer("Player");
		spine.transform.localPosition = new Vector3(-0.5f, -1.52f, 10.14f);
		Box(spine, Vector3.zero, new Vector3(0.6f, 0.9f, 0.4f)).isTrigger = true;

		var ui = Obj("UI", rig);
		var hud = Obj("HUD", ui);
		control.gamePanel = hud.AddComponent<UIPanel>();
		Hud(hud, control, input);
		control.missionTipsHandler = MissionTips(ui, control);
		control.gamePauseHandler = PauseMenu<GamePauseHandler>(ui, hud, control);
		control.gameResultHandler = Results(ui, control);
		control.gameResultText = Label("ResultText", ui);

		var texts = Obj("HitTexts", rig);
		control.gui_hitMoney = Text3D("HitMoney", texts, false);
		control.gui_hitScore = Text3D("HitScore", texts, true);
		control.gui_hitTexture = Obj("HitTexture", texts).AddComponent<MeshFilter>();
		control.gui_hitTexture.gameObject.AddComponent<Renderer>();
		control.gui_hitTexture_icon = Text3D("HitIcon", texts, true).gameObject.AddComponent<MeshFilter>();
		control.showStageLevelDummy = Obj("BannerDummy", rig).transform;
		control.showStageLevelDummy.localPosition = new Vector3(0f, 0f, 5f);
		control.showStageLevelObject = new[] { Banner("StageStart", true), null, Banner("StageFailed", false), Banner("StageClear", false) };
		return rig;
	}

	/// <summary>The main and sniper cameras and the object holding the game control T (tagged Player,
	/// the enemies' target; first, so that its Start sets the game mode before InputControl's),
	/// InputControl and WeaponsManager.</summary>
	static GameObject Rig<T>(out T control, out InputControl input) where T : GameControlBase
	{
		var rig = Obj("CameraPrefabs", null);
		var camera = Obj("Main Camera", rig);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<GameObjectMove>().moveTarget = rig;
		var sniper = Obj("SniperCamera", rig).AddComponent<Camera>();
		sniper.rect = new Rect(0.375f, 0.29f, 0.25f, 0.42f);
		sniper.gameObject.AddComponent<AdjustSniperCamera>();
		var holder = Obj("GameControl", rig);
		holder.tag = "Player";
		control = holder.AddComponent<T>();
		input = holder.AddComponent<InputControl>();
		input.weaponMgrScript = holder.AddComponent<WeaponsManager>();
		input.lookAtControl = Obj("LookAt", rig).AddComponent<LookAtControl>();
		control.lookAtDummyScript = input.lookAtControl;
		input.sniperCamera = sniper;
		input.sniperDummy = Obj("SniperDummy", rig);
		input.sniperDummy.transform.position = new Vector3(0f, 0f, 10f);
		input.aimCurserPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
		foreach (string layer in new[] { "Default", "Water", "Enemy", "Hostage", "Item", "Floor", "StageWeapon", "RangeTarget", "DeadObject", "Machine" })
			input.fireLayerMask.value |= 1 << Layer(layer);
		return rig;
	}

	static TextMesh Text3D(string name, GameObject parent, bool animated)
	{
		var go = Obj(name, parent);
		go.AddComponent<Renderer>();
		if (animated) go.AddComponent<Animated3DText>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>A banner asset that removes itself once shown (its animation is art).</summary>
	static GameObject Banner(string name, bool start)
	{
		var banner = Obj(name, null);
		banner.AddComponent<Animation>();
		banner.AddComponent<AnimationCloseDelMySelf>();
		if (start)
		{
			// The chapter's and the stage's numbers go on the two dummies, one digit prefab a number.
			var show = banner.AddComponent<ShowStageEvent>();
			show.DummyLevelBig = Obj("DummyLevelBig", banner).transform;
			show.DummyLevelSmall = Obj("DummyLevelSmall", banner).transform;
			show.LevelNumberObject = new GameObject[9];
			for (int i = 0; i < show.LevelNumberObject.Length; i++) show.LevelNumberObject[i] = Obj((i + 1).ToString(), null);
		}
		return banner;
	}

	/// <summary>The HUD: counters, HP, the mode texts, ammo, crosshair, touch panel and the buttons.</summary>
	static void Hud(GameObject hud, GameControl control, InputControl input)
	{
		control.gui_playerHP = Label("HP", Obj("HPBar", hud));
		control.gui_leftCount = Label("Enemies", hud);
		control.gui_waveCount = Label("Wave", hud);
		control.gui_totalEnemy = Label("TotalEnemies", hud);
		control.gui_totalHit = Label("Hits", hud);
		control.gui_totalShot = Label("Shots", hud);
		control.gui_hitRate = Label("HitRate", hud);
		control.gui_headShot = Label("HeadShots", hud);
		for (int mode = 0; mode < control.gui_gameModeText1.Length; mode++)
		{
			string name = ((GameMode)mode).ToString();
			control.gui_gameModeTexture1[mode] = Sprite(name + "Icon", hud);
			control.gui_gameModeText1[mode] = Label(name, hud);
			if (mode == (int)GameMode.Hostage || mode == (int)GameMode.VIP || mode == (int)GameMode.Hunting)
			{
				control.gui_gameModeTexture2[mode] = Sprite(name + "Icon2", hud);
				control.gui_gameModeText2[mode] = Label(name + "2", hud);
			}
		}
		Controls(hud, input);
		input.weaponButton[InputControl.WEAPON_SELECT].gameObject.SetActive(false);	// the range's
	}

	/// <summary>The HUD's controls: touch panel, InputControl's buttons, ammo, tips and crosshair.</summary>
	static void Controls(GameObject hud, InputControl input)
	{
		input.guiJoystick = Sprite("TouchPanel", hud);
		// InputControl knows its buttons by these names.
		string[] names = { "WeaponFire", "WeaponReload", "WeaponA", "WeaponB", "WeaponC", "Grenade", "Skill", "WeaponSelect" };
		for (int i = 0; i < names.Length; i++)
		{
			var button = Obj(names[i], hud).AddComponent<UIButton>();
			Message(button.gameObject, input.gameObject, "onButtonPress", UIButtonMessage.Trigger.OnPress);
			Message(button.gameObject, input.gameObject, "onButtonRelease", UIButtonMessage.Trigger.OnRelease);
			if (i == InputControl.SKILL) button.gameObject.AddComponent<UISprite>();
			else if (i >= InputControl.WEAPON_BUTTON_A && i <= InputControl.WEAPON_BUTTON_C) button.gameObject.AddComponent<UITexture>();
			input.weaponButton[i] = button;
		}
		input.skillMask = Sprite("SkillMask", input.weaponButton[InputControl.SKILL].gameObject);
		for (int i = 0; i < input.bulletText.Length; i++) input.bulletText[i] = Label("Ammo" + i, hud);
		input.reloadAnimation = Obj("ReloadIcon", hud);
		input.reloadAnimation.AddComponent<Renderer>();
		input.reloadAnimation.AddComponent<AnimatedTextureUV>();
		input.weaponTips = Label("WeaponTips", hud);
		input.weaponTipsTexture = Sprite("WeaponTipsIcon", hud);
		input.sniperAimCurser = Sprite("SniperCursor", hud);
		input.sniperAimCurser_In = Sprite("SniperCursorIn", input.sniperAimCurser.gameObject);
		var crosshair = Obj("Crosshair", hud);
		input.aimCtrScript = crosshair.AddComponent<AimControl>();
		input.aimCtrScript.aimCurser = Obj("Cursor", crosshair).transform;
		for (int i = 0; i < 4; i++) input.aimCtrScript.crosshairs[i] = Obj("Bar" + i, input.aimCtrScript.aimCurser.gameObject).transform;
		input.accuracyCtrScript = crosshair.AddComponent<AccuracyControl>();
	}

	/// <summary>The mission briefing: stage, map and mode, goal, fail condition and a tip.</summary>
	static MissionTipsHandler MissionTips(GameObject ui, GameControl control)
	{
		var tips = Obj("MissionTips", ui).AddComponent<MissionTipsHandler>();
		tips.hexConverter = tips.gameObject.AddComponent<HexConverter>();
		tips.hightlightColor = new Color(1f, 0.8f, 0f);
		tips.gameControl = control;
		tips.uiPanel = Hidden(Obj("MissionPanel", tips.gameObject).AddComponent<UIPanel>());
		tips.StageText = Label("MissionStage", tips.uiPanel.gameObject);
		tips.gameModeText = Label("MissionMode", tips.uiPanel.gameObject);
		tips.successFailText = Label("MissionGoal", tips.uiPanel.gameObject);
		tips.tipsText = Label("MissionTip", tips.uiPanel.gameObject);
		tips.continueSprite = Sprite("Continue", tips.uiPanel.gameObject);
		return tips;
	}

	/// <summary>The pause menu, and the options page it opens.</summary>
	static T PauseMenu<T>(GameObject ui, GameObject hud, GameControlBase control) where T : GamePauseHandler
	{
		var pause = Obj("PauseMenu", ui).AddComponent<T>();
		pause.gameControl = control;
		pause.gamePanel = hud;
		pause.pausePanel = Obj("PausePanel", pause.gameObject);
		Button("Resume", pause.pausePanel, pause, "OnButtonResume");
		Button("Option", pause.pausePanel, pause, "OnButtonOption");
		Button("Exit", pause.pausePanel, pause, "OnButtonExit");
		pause.pausePanel.SetActive(false);
		Button("Pause", hud, pause, "OnButtonPause");
		pause.optionHandler = OptionPage(pause.gameObject);
		pause.optionHandler.transform.parent = ui.transform;
		return pause;
	}

	/// <summary>The result screen and, beside it, the post-mission ammo store.</summary>
	static GameResultHandler Results(GameObject ui, GameControl control)
	{
		var result = Obj("Result", ui).AddComponent<GameResultHandler>();
		var panel = result.gameObject;
		result.resultPanel = panel.AddComponent<UIPanel>();
		result.gameControl = control;
		result.gamePauseHandler = control.gamePauseHandler;
		result.StageNameText = Label("StageName", panel);
		result.GameResultText = Label("ResultTitle", panel);
		string[] values1 = { "Money", "KillScore", "HitScore", "BulletScore", "LifeScore", "CasualtyScore", "BestScore", "TotalScore" };
		string[] values2 = { "PickedMoney", "Kills", "Accuracy", "Bullets", "Hurt", "Casualties" };
		for (int i = 0; i < result.ArgText.Length; i++) result.ArgText[i] = Sprite("Row" + i, panel);
		for (int i = 0; i < values1.Length; i++) result.Value1Text[i] = Label(values1[i], panel);
		for (int i = 0; i < values2.Length; i++) result.Value2Text[i] = Label(values2[i], panel);
		result.Value3Text[0] = Label("StarMoney", panel);
		for (int i = 0; i < 3; i++) result.Stars[i] = Sprite("Star" + (i + 1), panel);
		result.Alerts[0] = Sprite("AmmoAlert", panel);
		result.Alerts[1] = Sprite("NewGunAlert", panel);
		Button("Retry", panel, result, "OnClickRetry");
		result.PlayNextButton = Button("Next", panel, result, "OnClickPlay");
		Button("LevelSelect", panel, result, "openLevelSelect");
		Button("Store", panel, result, "openStore");
		result.BuyAmmoButton = Button("BuyAmmo", panel, result, "OnClickBuy");

		var store = Obj("AmmoStore", ui).AddComponent<GameStoreHandler>();
		store.storePanel = store.gameObject.AddComponent<UIPanel>();
		store.gameControl = control;
		store.gameResultHandler = result;
		store.board_Cash = Label("Cash", store.gameObject);
		for (int i = 0; i < store.GameStoreScripts.Length; i++)
		{
			var row = Obj("AmmoRow" + (i + 1), store.gameObject).AddComponent<GunShopSubInfo>();
			row.AmmoSprite = Sprite("AmmoIcon" + (i + 1), row.gameObject);
			row.AmmoText = Label("AmmoCount" + (i + 1), row.gameObject);
			row.BuyButton = Button("Buy" + (i + 1), row.gameObject, store, "OnClickBuyAmmo");
			row.BuyText = Label("Price" + (i + 1), row.gameObject);
			store.GameStoreScripts[i] = row;
		}
		Button("Back", store.gameObject, store, "OnClikBack");
		Button("Play", store.gameObject, store, "OnClickPlay");
		store.gameObject.SetActive(false);
		result.gameStoreHandler = store;
		return result;
	}

	/// <summary>An NPC or player model: body and head hit colliders (the head named as WeaponsManager
	/// reads it), hand dummies for the weapons, the trigger the attack zones see, the animator with its
	/// three layers, and the model scripts.</summary>
	static GameObject Character(string name)
	{
		var go = Obj(name, null);
		go.tag = "Tag_Blood";
		go.layer = Layer(name.StartsWith("hostage") ? "Hostage" : name.StartsWith("machine") ? "Machine" : "Enemy");
		var controller = go.AddComponent<CharacterController>();
		controller.center = new Vector3(0f, 0.9f, 0f);
		controller.height = 1.8f;
		controller.radius = 0.3f;
		go.AddComponent<Animator>().layerCount = 3;
		go.AddComponent<ModelAnimator>();
		var body = go.AddComponent<ModelBodyAnimator>();
		go.AddComponent<ModelHP>();
		body.modelObj = new MyModels[0];
		// The hands' weapon dummies first, named as the gun shop's preview shows them.
		// They are held ahead of the body box, so a grenade lobbed from them clears the thrower.
		body.rHandObj = Hand(Part("RightHand", go, new Vector3(0.3f, 1.1f, 0.4f)));
		body.lHandObj = Hand(Part("LeftHand", go, new Vector3(-0.3f, 1.1f, 0.4f)));
		// Biped bones the ragdoll and the hit points are built on (the ragdoll's legs and arms are art).
		var pelvis = Part("Bip001 Pelvis", go, new Vector3(0f, 0.9f, 0f));
		var spine = Part("Bip001 Spine1", Part("Bip001 Spine", pelvis, new Vector3(0f, 0.05f, 0f)), new Vector3(0f, 0.05f, 0f));
		body.hitCollider = Box(spine, Vector3.zero, new Vector3(0.6f, 0.9f, 0.4f));
		var head = Part("Bip001 Head_Hit", Part("Bip001 Head", spine, new Vector3(0f, 0.6f, 0f)), Vector3.zero);
		head.AddComponent<SphereCollider>().radius = 0.15f;
		head.AddComponent<Renderer>();
		body.headObj = head;
		var trigger = Part("NpcCollider", go, Vector3.zero);
		trigger.tag = "NPC";
		trigger.layer = Layer("Ignore Raycast");
		var box = Box(trigger, new Vector3(0f, 0.9f, 0f), new Vector3(0.6f, 1.8f, 0.6f));
		box.isTrigger = true;
		body.npcCollider = box;
		return go;
	}

	static GameObject Part(string name, GameObject parent, Vector3 localPosition)
	{
		var go = Obj(name, parent);
		go.layer = parent.layer;
		go.transform.localPosition = localPosition;
		return go;
	}

	static MyHandWeapon Hand(GameObject dummy)
	{
		var held = new MyHandWeapon();
		held.weaponObj.dummy = dummy.transform;
		return held;
	}

	/// <summary>A weapon: its script (a thrown weapon for the grenades) and a collider and body it
	/// falls with when dropped.</summary>
	static GameObject Weapon(string name)
	{
		var go = Obj(name, null);
		go.layer = Layer("Weapon");
		var body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		var box = Box(go, Vector3.zero, new Vector3(0.1f, 0.2f, 0.8f));
		box.enabled = false;
		bool thrown = name == "weapon_m67";
		for (int i = 0; i < LevelData.ItemFullData[2].Length; i++) thrown |= LevelData.getItemDataPrefabName(2, i) == name;
		ModelWeaponBase weapon;
		if (thrown)
		{
			weapon = go.AddComponent<ModelWeaponGrenade>();
			((ModelWeaponGrenade)weapon).dummyGunFire = go.transform;
		}
		else
		{
			var gun = go.AddComponent<ModelWeapon>();
			gun.goModScope = gun.goModMuffier = gun.goModGrenade = gun.goModMagazine = new GameObject[0];
			gun.dummyGunFire = gun.dummyGrenade = go.transform;
			// The ejection port is on the gun's side, clear of a grenade thrown from the same hand.
			gun.dummyShell = Part("ShellPort", go, new Vector3(0.2f, 0f, 0f)).transform;
			weapon = gun;
		}
		weapon.allCollider = new Collider[] { box };
		weapon.fireClips = weapon.reloadClips = weapon.loadClips = weapon.readyClips = new AudioClip[0];
		return go;
	}

	/// <summary>A drop item: a body on the Item layer that falls, is shot or blasted to be picked up.</summary>
	static GameObject DropItemModel(string name)
	{
		var go = Obj(name, null);
		var body = Part("Body", go, Vector3.zero);
		body.layer = Layer("Item");
		body.AddComponent<Rigidbody>();
		Box(body, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f));
		body.AddComponent<AudioDynamicObject>();
		return go;
	}
}
