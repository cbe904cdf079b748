// The host's scene builders: each scene's objects, prefabs, tags, layers and inspector values, with blank art.
using UnityEngine;

public static partial class Scenes {
	public static void Install() {
		EngineHost.sceneLoader = Build;
	}

	static void Build(string name) {
		switch (name) {
			case "StartUp": StartUp(); break;
		}
	}

	static void StartUp() {
		new GameObject("StartUpManager").AddComponent<StartUpManager>();
	}
}
