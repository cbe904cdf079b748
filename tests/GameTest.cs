using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine stand-in afresh, with the example's scenes and a save file of its own.
public abstract class GameTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		EngineHost.Reset();
		Scenes.Install();
	}

	public void Dispose() {
		EngineHost.Reset();
		File.Delete(prefsFile);
	}

	// Steps frames for the given time.
	protected static void Run(float seconds) { Program.Wait(seconds); }

	protected static Transform Player { get { return GameManager.Instance.player; } }

	// Runs to x and stops there (a tap on the axis just turns the player).
	protected static void Walk(float dir, float x) {
		EngineHost.SetAxis("Horizontal", dir);
		Run(0.04f);
		while ((x - Player.position.x) * dir > 0) Run(0.02f);
		EngineHost.SetAxis("Horizontal", 0);
		Run(0.3f);
	}

	// Saves the prefs file and drops the engine's state, as a new run of the game would find it.
	protected void Restart() {
		EngineHost.Quit();
		EngineHost.Reset();
		Scenes.Install();
	}
}
