// Plays the host's part: registers the scenes, loads the first one, steps frames and runs the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Player
{
	public const string FirstScene = "Title";
	public bool Quit { get { return quit || EngineHost.QuitRequested; } }
	bool quit;

	public Player(string dataFolder, bool development)
	{
		EngineHost.Reset();
		EngineHost.DataPath = dataFolder;
		EngineHost.Development = development;
		Scenes.Register();
		Application.LoadLevel(FirstScene);
		Frames(1);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Step();
	}

	static GameObject Named(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object named " + name);
		return go;
	}

	/// <summary>Runs one typed command (DESIGN.md: show, tap, click, press, release, slide, key, aim, wait, frames, quit).</summary>
	public void Execute(string line)
	{
		var w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject go;
		switch (w[0])
		{
			case "show": Show(); break;
			case "tap":
				if (w.Length == 3) EngineHost.Tap(F(w[1]), F(w[2])); else EngineHost.Tap(Screen.width / 2f, Screen.height / 2f);
				Frames(2); break;
			case "click":
				// NGUI gives a disabled button's collider no click.
				if ((go = Named(w[1])) != null && Disabled(go)) Console.WriteLine(w[1] + " is disabled");
				else if (go != null) go.SendMessage("OnClick", null);
				Frames(1); break;
			case "press":
			case "release":
				if ((go = Named(w[1])) != null) go.SendMessage("OnPress", w[0] == "press");
				Frames(1); break;
			case "slide":
				if ((go = Named(w[1])) != null) go.GetComponent<UISlider>().sliderValue = F(w[2]);
				Frames(1); break;
			case "key":
				EngineHost.Key(w[1] == "back" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Frames(1); break;
			case "aim": EngineHost.Aim(F(w[1]), F(w[2])); Frames(1); break;
			case "wait": Frames((int)Math.Ceiling(F(w[1]) / 0.02f)); break;
			case "frames": Frames(int.Parse(w[1])); break;
			case "quit": quit = true; break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static bool Disabled(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		return button != null && !button.isEnabled;
	}

	// An object's name, after its parent's when the parent's siblings hold the same name (a row of items).
	static string Name(Component c)
	{
		Transform p = c.transform.parent;
		if (p != null && p.parent != null)
			foreach (Transform s in p.parent)
				if (s != p && s.Find(c.name) != null) return p.name + "/" + c.name;
		return c.name;
	}

	/// <summary>Prints the loaded scenes, then each active label's text (red ones marked), each active sprite's
	/// picture, each model with the weapons it holds, and each active button's name.</summary>
	public static void Show()
	{
		Console.WriteLine("scene: " + string.Join(" + ", EngineHost.LoadedScenes));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			Console.WriteLine("label " + Name(label) + ": " + label.text + (label.color.Equals(Color.red) ? " (red)" : ""));
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
			if (sprite.spriteName != "") Console.WriteLine("sprite " + Name(sprite) + ": " + sprite.spriteName);
		foreach (ModelBodyAnimator model in UnityEngine.Object.FindObjectsOfType(typeof(ModelBodyAnimator)))
			Console.WriteLine("model " + model.name + ": " + string.Join(", ", Array.ConvertAll(model.GetComponentsInChildren<ModelWeaponBase>(), w => w.name)));
		var buttons = new List<string>();
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			string name = mb.name + (Disabled(mb.gameObject) ? " (disabled)" : "");
			if (mb.enabled && mb.GetType().GetMember("OnClick").Length > 0 && !buttons.Contains(name)) buttons.Add(name);
		}
		if (buttons.Count > 0) Console.WriteLine("buttons: " + string.Join(", ", buttons));
	}
}
