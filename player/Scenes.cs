// The scene builders: each creates a scene's objects from the game's classes and sets the fields the scene would hold.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene(Player.FirstScene, Title);
		EngineHost.RegisterScene("MainMenu", MainMenu);
		RegisterMenus();
		RegisterShop();
		RegisterStages();
		RegisterWeapons();
		RegisterModes();
		RegisterRange();
	}

	// Each scene group registers its scenes and prefabs in its own file.
	static partial void RegisterMenus();
	static partial void RegisterShop();
	static partial void RegisterStages();
	static partial void RegisterWeapons();
	static partial void RegisterModes();
	static partial void RegisterRange();

	public static GameObject Obj(string name, GameObject parent)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A new object named <paramref name="name"/> holding a T, its widget and object fields wired.</summary>
	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		var c = Obj(name, parent).AddComponent<T>();
		Wire(c);
		return c;
	}

	/// <summary>Gives each unset widget or GameObject field of c a fresh child named after the field.</summary>
	public static void Wire(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) as UnityEngine.Object != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
			else if (typeof(UIWidget).IsAssignableFrom(f.FieldType) || typeof(UIPanel).IsAssignableFrom(f.FieldType)
				|| typeof(UIButton).IsAssignableFrom(f.FieldType) || typeof(UISlider).IsAssignableFrom(f.FieldType))
				f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
		}
	}

	/// <summary>The boot scene: the persistent ConstInstance with its LevelLoadFade, and the title screen.</summary>
	static void Title()
	{
		var constInstance = Add<ConstInstance>("ConstInstance", null);
		var fade = Obj("LevelLoadFade", constInstance.gameObject).AddComponent<LevelLoadFade>();
		fade.loadObject = Obj("Loading", fade.gameObject);
		fade.loadPanel = fade.loadObject.AddComponent<UIPanel>();
		fade.loadObject.SetActive(false);
		constInstance.levelLoadFade = fade;
		Add<MainLogoHandler>("MainLogo", null);
		Add<main>("main", null);
	}

	static void MainMenu()
	{
		var music = Add<MusicObject>("MusicObject", null);
		Add<LoadMainButtonScene>("LoadMainButtonScene", null).musicScript = music;
	}
}
