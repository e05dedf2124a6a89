// The gun shop scene (GunShop) and the prefabs it instantiates or loads: the item board and the 3-D
// preview's animator controllers (its characters and weapons are the stage's, StageScenes.cs).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Tab i uses sprites "tab_" + name and "tab_" + name + "_on", so index 0 gives tab_primary and
	/// tab_primary_on. GunShop uses all four names; the range's weapon panel uses the first two.
	/// </summary>
	static readonly string[] ShopTabNames = {"primary", "secondary", "grenade", "character"};

	static partial void RegisterShop()
	{
		EngineHost.RegisterScene("GunShop", GunShop);
		EngineHost.RegisterResource("Prefab/GunShopItem", ShopItemPrefab);
		// The outer loop runs once per entry of items[3], one per character. For each character,
		// it registers a controller for every item of kinds 0 to 2. For example, 2 characters with
		// 5 primary items register 10 primary paths.
		string[][][] items = LevelData.ItemFullData;
		for (int c = 0; c < items[3].Length; c++)
		{
			string model = LevelData.getCharacterData(c)[0];
			for (int kind = 0; kind < 3; kind++)
				for (int i = 0; i < items[kind].Length; i++)
				{
					string controller = LevelData.getWeaponAnimatorDataControllerName(model, kind, i);
					// The controller variable is declared inside the loop body, so each lambda
					// keeps its own name. The asset is an empty controller named after its path.
					EngineHost.RegisterResource(controller, () => new RuntimeAnimatorController { name = controller });
				}
		}
	}

	/// <summary>
	/// A null parent leaves the button at the root. The message targets the component's object, and
	/// the returned value is the UIButton, not the object.
	/// </summary>
	static UIButton ShopButton(string name, GameObject parent, Component target, string function)
	{
		GameObject go = Obj(name, parent);
		UIButton button = go.AddComponent<UIButton>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = function;
		return button;
	}

	/// <summary>
	/// An empty sprite name is passed for the Buy and Try tween sprites below.
	/// </summary>
	static UISprite ShopSprite(string name, GameObject parent, string sprite)
	{
		UISprite s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	static void GunShop()
	{
		GunShopMain main = Obj("GunShopMain", null).AddComponent<GunShopMain>();
		ShopButton("Back", null, main, "openLevelSelect");

		// The tab strip starts before the item board: it restores a tried tab that the board then reads.
		TabHandler tabs = Obj("Tabs", null).AddComponent<TabHandler>();
		GunShopItemHandler board = Obj("ItemBoard", null).AddComponent<GunShopItemHandler>();
		GunShopMainInfo info = Obj("Info", null).AddComponent<GunShopMainInfo>();
		CharacterControl preview = Obj("Preview", null).AddComponent<CharacterControl>();

		int n = ShopTabNames.Length;
		tabs.Tabs = new GameObject[n];
		tabs.TabNormalSpriteName = new string[n];
		tabs.TabFocusSpriteName = new string[n];
		board.itemAtlas = new UIAtlas[n];
		board.itemsGroupRoot = new GameObject[n];
		// The item view is a root object holding the item roots, the view camera, the focus sprite
		// and both arrows.
		GameObject view = Obj("ItemView", null);
		for (int i = 0; i < n; i++)
		{
			tabs.TabNormalSpriteName[i] = "tab_" + ShopTabNames[i];
			tabs.TabFocusSpriteName[i] = "tab_" + ShopTabNames[i] + "_on";
			GameObject tab = tabs.Tabs[i] = Obj("Tab" + i, tabs.gameObject);
			tab.AddComponent<UISprite>();
			// Each tab carries two messages: OnClick to the strip, added first, then OnClickTab to
			// the board.
			UIButtonMessage toStrip = tab.AddComponent<UIButtonMessage>(), toBoard = tab.AddComponent<UIButtonMessage>();
			toStrip.target = tabs.gameObject;
			toStrip.functionName = "OnClick";
			toBoard.target = board.gameObject;
			toBoard.functionName = "OnClickTab";
			// Atlases are children of the board, while item roots go under the view. Index i
			// matches tab i.
			board.itemAtlas[i] = Obj("Atlas" + i, board.gameObject).AddComponent<UIAtlas>();
			board.itemsGroupRoot[i] = Obj("Items" + i, view);
		}
		board.gunShopItemPrefab = (GameObject)Resources.Load("Prefab/GunShopItem");
		board.viewCamera = Obj("ViewCamera", view).AddComponent<UIDraggableCamera>();
		board.tabHandler = tabs;
		board.gunshopMainInfo = info;
		board.characterCtlScript = preview;
		board.itemFocus = ShopSprite("ItemFocus", view, "item_focus");
		// The arrow buttons are shared: the board and TabArrowHandler hold the same two UIButtons.
		board.arrowLeft = ShopSprite("ArrowLeft", view, "arrow_left").gameObject.AddComponent<UIButton>();
		board.arrowRight = ShopSprite("ArrowRight", view, "arrow_right").gameObject.AddComponent<UIButton>();
		TabArrowHandler arrows = view.AddComponent<TabArrowHandler>();
		arrows.draggableCamera = board.viewCamera;
		arrows.arrowLeft = board.arrowLeft;
		arrows.arrowRight = board.arrowRight;

		// Detail panel: name, 8 property rows (6 the skill, 7 the description), price, Buy/Equip and Try/Upgrade.
		info.gunShopItemHandler = board;
		info.moneyIcon = Obj("PriceIcon", info.gameObject).AddComponent<UISprite>();
		info.moneyText = Obj("Price", info.gameObject).AddComponent<UILabel>();
		// properties and buttons are indexed here, not allocated, so GunShopMainInfo must already
		// provide both arrays. Add wires each property's own fields.
		for (int i = 0; i < info.properties.Length; i++)
			info.properties[i] = Add<GunShopProperty>("Property" + i, info.gameObject);
		info.buttons[0] = ShopButton("Buy", info.gameObject, info, "OnClickButton1");
		info.buttons[1] = ShopButton("Try", info.gameObject, info, "OnClickButton2");
		for (int i = 0; i < 2; i++)
			info.buttons[i].tweenTarget = ShopSprite(info.buttons[i].name + "Sprite", info.buttons[i].gameObject, "").gameObject;
		ShopButton("AddCash", info.gameObject, info, "OnClickAddCash");
		ShopButton("AddCoin", info.gameObject, info, "OnClickAddCoin");
		Wire(info);

		// Ammo row of an owned weapon.
		GunShopSubInfo ammo = board.gunshopSubInfo = info.gunShopSubInfo = Obj("Ammo", info.gameObject).AddComponent<GunShopSubInfo>();
		ammo.AmmoSprite = Obj("AmmoSprite", ammo.gameObject).AddComponent<UISprite>();
		ammo.AmmoText = Obj("AmmoText", ammo.gameObject).AddComponent<UILabel>();
		// The ammo row's Buy button sends to info, not to the ammo object.
		ammo.BuyButton = ShopButton("BuyAmmo", ammo.gameObject, info, "OnClickBuyAmmo");
		ammo.BuyText = Obj("AmmoCost", ammo.gameObject).AddComponent<UILabel>();
	}

	/// <summary>One item of the board: background by status (the lock board until a status is set), picture, equipped mark, price.</summary>
	static Object ShopItemPrefab()
	{
		// The message has no target, and the background starts on the lock sprite. Wire runs last,
		// so it fills only the fields still unset.
		GameObject go = new GameObject("GunShopItem");
		GunShopItem item = go.AddComponent<GunShopItem>();
		go.AddComponent<UIDragCamera>();
		go.AddComponent<UIButtonMessage>().functionName = "OnClickItem";
		item.itemBackground = ShopSprite("itemBackground", go, "board_weapon_lock");
		item.statusIcon = ShopSprite("statusIcon", go, "icon_equipped");
		Wire(item);
		return go;
	}
}
