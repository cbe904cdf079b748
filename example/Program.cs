// The start: does the Unity player's part (loads StartUp, builds each scene the game asks for, steps frames, feeds input).
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		if (Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") == null)
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", "game.prefs");
		EngineHost.onSceneLoading = name => Console.WriteLine("[scene] " + name);
		Scenes.Install();
		EngineHost.LoadScene("StartUp");
		bool any = false;
		if (Console.IsInputRedirected) {
			string line;
			while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null) {
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				any = true;
				Console.WriteLine("> " + line.Trim());
				Command(Array.ConvertAll(Regex.Split(line.Trim(), " (?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)"), x => x.Trim('"')));
			}
		}
		if (!any) Wait(35f);
		if (!EngineHost.quitRequested) EngineHost.Quit();
		Console.WriteLine("[saved] " + Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
		foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")))
			Console.WriteLine("  " + line.Replace('\t', ' '));
		return 0;
	}

	// One input line: wait SECONDS | load SCENE | tap OBJECT | touch OBJECT | show OBJECT | drag OBJECT DX DY | hold OBJECT SECONDS
	// | swipe DY | click | button NAME | axis NAME VALUE | joystick [NAME] | focus on|off | sounds | calls | quit
	public static void Command(string[] w) {
		switch (w[0]) {
			case "wait": Wait(Num(w[1])); break;
			case "load": EngineHost.LoadScene(w[1]); break;
			case "tap": Tap(w[1]); break;
			case "touch": Touch(w[1]); break;
			case "show": Show(w[1]); break;
			case "drag": if (Named(w[1]) is GameObject d) EngineHost.Drag(d, new Vector3(Num(w[2]), Num(w[3]), 0)); break;
			case "hold": if (Named(w[1]) is GameObject h) EngineHost.Hold(h, Num(w[2])); break;
			case "swipe": Swipe(Num(w[1])); break;
			case "joystick": EngineHost.joystickNames = new[] { w.Length > 1 ? w[1] : "" }; break;
			case "focus": EngineHost.SendToAll("OnApplicationFocus", w[1] == "on"); break;
			case "sounds": Console.WriteLine("sounds: " + string.Join(", ", EngineHost.playedClips)); EngineHost.playedClips.Clear(); break;
			case "calls": Console.WriteLine("calls: " + string.Join(", ", EngineHost.pluginCalls)); EngineHost.pluginCalls.Clear(); break;
			case "click": EngineHost.PressMouseButton(0); Wait(EngineHost.frameTime * 2); break;
			case "button": EngineHost.PressButton(w[1]); Wait(EngineHost.frameTime * 2); break;
			case "axis": EngineHost.SetAxis(w[1], Num(w[2])); break;
			case "quit": EngineHost.Quit(); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	public static void Wait(float seconds) {
		for (float t = 0; t < seconds && !EngineHost.quitRequested; t += EngineHost.frameTime) EngineHost.Step();
	}

	// The named object, or null once "no object NAME" is printed.
	static GameObject Named(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no object " + name);
		return go;
	}

	static void Tap(string name) {
		GameObject go = Named(name);
		if (go == null) return;
		EngineHost.Tap(go);
		Wait(EngineHost.frameTime * 2);
	}

	// A finger on a world object's spot, through the main camera, for two frames.
	static void Touch(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null || Camera.main == null) { Console.WriteLine("no object " + name); return; }
		Vector3 lo = Camera.main.ScreenToWorldPoint(Vector3.zero), hi = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)), p = go.transform.position;
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Began,
			position = new Vector2((p.x - lo.x) / (hi.x - lo.x) * Screen.width, (p.y - lo.y) / (hi.y - lo.y) * Screen.height) });
		Wait(EngineHost.frameTime * 2);
		EngineHost.SetTouches();
	}

	// A finger swiped down by dy pixels from the screen's middle.
	static void Swipe(float dy) {
		Vector2 p = new Vector2(Screen.width / 2, Screen.height / 2);
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Began, position = p });
		Wait(EngineHost.frameTime * 2);
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, position = p - new Vector2(0, dy) });
		Wait(EngineHost.frameTime * 2);
		EngineHost.SetTouches();
	}

	// Where an object is, the sprite it shows, its icons shown, its text, its panel's state and the music it plays.
	static void Show(string name) {
		GameObject go = Named(name);
		if (go == null) return;
		SpriteRenderer r = go.GetComponentInChildren<SpriteRenderer>();
		MeshRenderer[] m = go.GetComponentsInChildren<MeshRenderer>();
		SpriteText t = go.GetComponentInChildren<SpriteText>();
		AudioSource a = go.GetComponent<AudioSource>();
		Console.WriteLine(name + " at " + go.transform.position + (r != null && r.sprite != null ? " showing " + r.sprite.name : "")
			+ (r != null && r.color.a < 1 ? " alpha " + r.color.a : "") + (m.Length > 0 ? " shown " + Array.FindAll(m, x => x.enabled).Length + "/" + m.Length : "")
			+ (t != null ? " text \"" + t.Text + "\"" : "") + (go.GetComponent<UIPanel>() != null ? (EngineHost.IsBroughtIn(go) ? " in" : " out") : "")
			+ (a != null && a.isPlaying ? " playing " + a.clip.name + " volume " + a.volume : ""));
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
