// The closing scene: the story panels that the ending clip's events bring in and out (2 to 5, then the end text, 8), the
// dust that stops with the story, and TheEndManager with its fade to black, which ends in the main menu.
using UnityEngine;

public static partial class Scenes {
	static partial void TheEnd() {
		GameObject root = MenuBase();
		TheEndManager end = new GameObject("TheEndManager").AddComponent<TheEndManager>();
		end.fadeToBlackObject = EngineHost.Prefab("FadeToBlack");
		end.fadeToBlackObject.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		foreach (int i in new[] { 2, 3, 4, 5, 8 }) MenuObj("Panel_" + i, root, typeof(UIPanel), typeof(TheEndTextFade));
		MenuObj("FinalSceneDust", null, typeof(ParticleSystem), typeof(FinalSceneDust));
		GameObject story = MenuObj("TheEndAnimation", null, typeof(TheEndAnimationEvents));
		EngineHost.SetClip(story.AddComponent<Animation>(), "TheEnd", (1, "CallScene2"), (5, "CallScene3"), (9, "CallScene4"), (13, "CallScene5"),
			(17, "DismissBackScene5"), (18, "CallTheEndText"), (23, "CallMainMenu"));
	}
}
