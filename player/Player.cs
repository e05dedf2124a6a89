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

	/// <summary>Runs one typed command, as the README's table gives them: show [NAME], tap, click, press, release, slide, key, aim, wait, frames, quit.</summary>
	public void Execute(string line)
	{
		var w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		GameObject go;
		switch (w[0])
		{
			case "show":
				if (rest.Length == 0) Show();
				else if ((go = Named(rest)) != null) Detail(go.transform, "");
				break;
			case "tap":
				if (w.Length == 3) EngineHost.Tap(F(w[1]), F(w[2])); else EngineHost.Tap(Screen.width / 2f, Screen.height / 2f);
				Frames(2); break;
			case "click":
				// An object first, else a GUILayout button drawn in the last frame with that label.
				if ((go = GameObject.Find(rest)) == null) { if (!EngineHost.PressGUI(rest)) Named(rest); }
				else if (Disabled(go)) Console.WriteLine(rest + " is disabled");
				else go.SendMessage("OnClick", null);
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

	/// <summary>Prints the loaded scenes, then each active label's text and each active button's name.</summary>
	public static void Show()
	{
		Console.WriteLine("scene: " + string.Join(" + ", EngineHost.LoadedScenes));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			if (label.enabled) Console.WriteLine("label " + label.name + ": " + label.text);
		var buttons = new List<string>();
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			// NGUI's camera sends OnClick without an argument; OnClick(GameObject) receives forwarded messages.
			string name = mb.name + (Disabled(mb.gameObject) ? " (disabled)" : "");
			if (mb.enabled && mb.GetType().GetMethod("OnClick", Type.EmptyTypes) != null && !buttons.Contains(name))
				buttons.Add(name);
		}
		if (buttons.Count > 0) Console.WriteLine("buttons: " + string.Join(", ", buttons));
		if (EngineHost.GUIButtons.Count > 0) Console.WriteLine("gui buttons: " + string.Join(" | ", EngineHost.GUIButtons));
	}

	// NGUI delivers no click to a disabled button.
	static bool Disabled(GameObject go)
	{
		var button = go.GetComponent<UIButton>();
		return button != null && !button.isEnabled;
	}

	/// <summary>Prints an object and its active children, one a line, with their widgets' state.</summary>
	static void Detail(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		if (!go.activeSelf) return;
		string s = indent + go.name;
		var label = go.GetComponent<UILabel>();
		if (label != null) s += ": " + label.text;
		var sprite = go.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) s += " sprite " + sprite.spriteName;
		var widget = go.GetComponent<UIWidget>();
		if (widget != null && !widget.color.Equals(Color.white)) s += " tint " + widget.color;
		if (widget != null && !widget.enabled) s += " (hidden)";
		var slider = go.GetComponent<UISlider>();
		if (slider != null) s += " value " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture);
		if (Disabled(go)) s += " (disabled)";
		Console.WriteLine(s);
		foreach (Transform child in t) Detail(child, indent + "  ");
	}
}
