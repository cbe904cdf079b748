using System;
using System.IO;
using UnityEngine;

// Services' tests: the menus and the example's level World1_2 (layout in example/LevelScene.cs), with the
// game's log kept to see what the analytics queue submits.
public abstract class ServiceTest : MenuTest, IDisposable {
	readonly TextWriter _out = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected ServiceTest() {
		Scenes.Install();
		Console.SetOut(log);
	}

	public new void Dispose() {
		Console.SetOut(_out);
		base.Dispose();
	}


	// Opens the level and waits out the start-up camera move.
	protected static void Level() {
		EngineHost.LoadScene("World1_2");
		Run(1.1f);
	}

	protected static void At(float x, float y = 1) {
		Player.position = new Vector3(x, y, 0);
		Player.GetComponent<CharacterController2D>().SetForce(Vector2.zero);
		Run(0.1f);
	}

	// Strikes with the sword (or casts the spell) where the player stands.
	protected static void Strike(string button = "Action") {
		Press(button);
		Run(0.4f);
	}

	// Runs through the end of the level, waits out the score sequence and leaves by its main menu button.
	protected static void EndAndLeave() {
		At(112);
		EngineHost.SetAxis("Horizontal", 1);
		Run(8);
		EngineHost.SetAxis("Horizontal", 0);
		Tap("MainMenuButton(Clone)");
		Run(1);
	}
}
