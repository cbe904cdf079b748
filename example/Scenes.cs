// The host's scene builders: each scene's objects, prefabs, tags, layers and inspector values, with blank art.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Install hands Build to EngineHost as its scene loader. Program calls it before loading
	/// StartUp.
	/// </summary>
	public static void Install() {
		EngineHost.sceneLoader = Build;
	}

	/// <summary>
	/// Exact names are checked first, then prefixes, with BossLevel_ checked before World and
	/// TimeLevel_. A name matching none of these builds nothing.
	/// </summary>
	static void Build(string name) {
		if (name == "StartUp") StartUp();
		else if (name == "Intro") Intro();
		else if (name == "MainMenu") MainMenu();
		else if (name == "TheEnd") TheEnd();
		else if (name.StartsWith("BossLevel_")) BossLevel(name);
		else if (name.StartsWith("World") || name.StartsWith("TimeLevel_")) Level(name);
	}

	/// <summary>
	/// StartUp is one object carrying five managers, with StartUpManager added last.
	/// </summary>
	static void StartUp() {
		GameObject go = new GameObject("StartUpManager");
		go.AddComponent<AndroidTvDetectionManager>();
		go.AddComponent<IAPInitManager>();
		go.AddComponent<AdInitManager>();
		go.AddComponent<PlayGameServicesInitManager>();
		go.AddComponent<StartUpManager>();
	}

	static partial void Intro();
	static partial void MainMenu();
	static partial void TheEnd();
	static partial void BossLevel(string name);
	static partial void Level(string name);
}
