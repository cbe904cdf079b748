using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The front end's tests: the scenes loaded, taps and presses by object name (or path), panels' state.
public abstract class MenuTest : GameTest {
	protected readonly List<string> loads = new List<string>();

	// Level scenes are left unbuilt: these tests look at what the menus ask to load.
	protected MenuTest() {
		EngineHost.onSceneLoading = loads.Add;
		System.Action<string> build = EngineHost.sceneLoader;
		EngineHost.sceneLoader = n => { if (n == "Intro" || n == "MainMenu") build(n); };
	}

	protected static GameObject Find(string path) {
		GameObject g = GameObject.Find(path);
		Assert.True(g != null, "no " + path);
		return g;
	}

	protected static void Tap(string path) {
		Assert.True(EngineHost.Tap(Find(path)), "can't tap " + path);
		Run(0.1f);
	}

	protected static void Press(string button) {
		EngineHost.PressButton(button);
		Run(0.1f);
	}

	protected static bool In(string panel) {
		return EngineHost.IsBroughtIn(Find(panel));
	}

	// Opens the main menu as the editor's play button would and lets the panels settle.
	protected static void Menu() {
		EngineHost.LoadScene("MainMenu");
		Run(0.1f);
	}
}
