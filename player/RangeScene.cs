// The shooting range (Stage_Range_Static_001, chapter 0): the stage's camera rig with
// TrainingGameControl, the target stands, the weapon-select panel, and the range targets that
// TrainingGameControl loads by the models of the range's level row.
using UnityEngine;

public static partial class Scenes
{
	// Shots lose power only beyond 15 units, so the stands are set on an arc this far from the camera.
	const float RangeDistance = 15f;

	static partial void RegisterRange()
	{
		EngineHost.RegisterScene(LevelResourceLoader.getLevelName(0, 0), Range);
		int[] row = LevelData.getLevelData(0, 0);
		for (int i = 0; i < row[(int)TARGET_DATA_COL.NPC_TYPE_COUNT]; i++)
		{
			string model = ((MODEL)row[LevelData.TARGET_NPC_DATA_START + i * LevelData.TARGET_NPC_DATA_COL_COUNT]).ToString();
			EngineHost.RegisterResource("Prefab/npc/" + model, () => RangeTargetModel(model));
		}
	}

	static void Range()
	{
		var ground = Obj("Ground", null);
		ground.layer = Layer("Floor");
		ground.tag = "Tag_Dust";
		Box(ground, new Vector3(0f, FloorTop - 0.5f, 30f), new Vector3(200f, 1f, 120f));
		TrainingGameControl control;
		InputControl input;
		var rig = Rig(out control, out input);
		var ui = Obj("UI", rig);
		var hud = Obj("HUD", ui);
		control.gamePanel = hud.AddComponent<UIPanel>();
		control.gui_leftCount = Label("Enemies", hud);
		control.gui_waveCount = Label("Wave", hud);
		control.gui_totalEnemy = Label("TotalEnemies", hud);
		control.gui_totalHit = Label("Hits", hud);
		control.gui_totalShot = Label("Shots", hud);
		control.gui_hitRate = Label("HitRate", hud);
		Controls(hud, input);
		control.gamePauseHandler = PauseMenu<TrainingGamePauseHandler>(ui, hud, control);
		// The range has no results; Start hides this one.
		var result = Obj("Result", ui).AddComponent<GameResultHandler>();
		result.resultPanel = result.gameObject.AddComponent<UIPanel>();
		control.gameResultHandler = result;
		control.rangeTargetScript = new[] { TargetStands() };
		control.trainingMainScript = WeaponPanel(ui);
	}

	/// <summary>Ten stands on an arc at eye level, each turned to face the camera.</summary>
	static RangeTarget TargetStands()
	{
		var stands = Obj("RangeTargets", null).AddComponent<RangeTarget>();
		stands.allDummy = new Transform[10];
		for (int i = 0; i < stands.allDummy.Length; i++)
		{
			var stand = stands.allDummy[i] = Obj("Stand" + i, stands.gameObject).transform;
			stand.rotation = Quaternion.Euler(0f, 8f * i - 36f, 0f);
			stand.position = stand.rotation * new Vector3(0f, 0f, RangeDistance);
		}
		return stands;
	}

	/// <summary>A target board on the RangeTarget layer that falls with its TargetDead animation. Its
	/// zones are named collider_N as WeaponsManager reads them, N multiplying the damage: body 1,
	/// chest 2 (in front of the body, so a ray meets it first), head 3.</summary>
	static GameObject RangeTargetModel(string name)
	{
		var go = Obj(name, null);
		go.layer = Layer("RangeTarget");
		go.tag = "Tag_Wood";
		go.AddComponent<ModelHP>();
		go.AddComponent<Animation>();
		Vector3[] centers = { Vector3.zero, new Vector3(0f, 0.2f, -0.06f), new Vector3(0f, 0.85f, 0f) };
		Vector3[] sizes = { new Vector3(0.8f, 1.2f, 0.1f), new Vector3(0.3f, 0.3f, 0.02f), new Vector3(0.4f, 0.5f, 0.1f) };
		for (int n = 1; n <= 3; n++)
		{
			var zone = Part("collider_" + n, go, Vector3.zero);
			zone.tag = go.tag;
			Box(zone, centers[n - 1], sizes[n - 1]);
		}
		return go;
	}

	/// <summary>The weapon-select panel: the training item board and TrainingMain on one object (an
	/// item's message reaches both, the board first), the primary and secondary tabs (their strip
	/// starts before the board, which reads its tab), and Back.</summary>
	static TrainingMain WeaponPanel(GameObject ui)
	{
		var tabs = Obj("WeaponTabs", null).AddComponent<TabHandler>();
		var panel = Obj("WeaponPanel", ui);
		tabs.transform.parent = panel.transform;
		var board = panel.AddComponent<GunShopItemHandler>();
		var main = panel.AddComponent<TrainingMain>();
		main.gunShopItemHandler = board;
		main.gameUICamera = Obj("UICamera", ui).AddComponent<UICamera>();
		tabs.isGunShop = board.isGunShop = false;
		tabs.Tabs = new GameObject[2];
		tabs.TabNormalSpriteName = new string[2];
		tabs.TabFocusSpriteName = new string[2];
		board.itemAtlas = new UIAtlas[2];
		board.itemsGroupRoot = new GameObject[2];
		var view = Obj("ItemView", panel);
		for (int i = 0; i < 2; i++)
		{
			tabs.TabNormalSpriteName[i] = "tab_" + ShopTabNames[i];
			tabs.TabFocusSpriteName[i] = "tab_" + ShopTabNames[i] + "_on";
			var tab = tabs.Tabs[i] = Obj("Tab" + i, tabs.gameObject);
			tab.AddComponent<UISprite>();
			Message(tab, tabs.gameObject, "OnClick");
			Message(tab, panel, "OnClickTab");
			board.itemAtlas[i] = Obj("Atlas" + i, panel).AddComponent<UIAtlas>();
			board.itemsGroupRoot[i] = Obj("Items" + i, view);
		}
		board.gunShopItemPrefab = (GameObject)Resources.Load("Prefab/GunShopItem");
		board.viewCamera = Obj("ViewCamera", view).AddComponent<UIDraggableCamera>();
		board.tabHandler = tabs;
		board.itemFocus = Sprite("ItemFocus", view);
		Button("Back", panel, main, "OnButtonBack");
		panel.SetActive(false);
		return main;
	}
}
