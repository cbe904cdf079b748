// The Intro scene: seven story panels that the intro clip's events bring in and out, the skip button, the loading panel.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the intro's menu base, the skip button and loading text, and seven story panels that
	/// the story clip's timed events call in turn.
	/// </summary>
	static partial void Intro() {
		GameObject root = MenuBase();
		new GameObject("CheckForControllers").AddComponent<CheckForControllers>();
		IntroManager intro = new GameObject("IntroManager").AddComponent<IntroManager>();
		intro.skipButton = MenuButton("SkipButton", typeof(SkipButtonControl));
		MenuText("SkipText", "", intro.skipButton).AddComponent<SkipText>();
		intro.loadingPanel = MenuPanel("LoadingPanel", null);
		intro.loadingText = MenuText("LoadingText", "Loading...", null);
		intro.fadeToBlackSkipObject = EngineHost.Prefab("FadeToBlackSkip");
		intro.fadeToBlackSkipObject.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		// Panels are numbered 1 to 7 to match the CallScene1 to CallScene7 event names built
		// below.
		for (int i = 1; i <= 7; i++) {
			MenuObj("Panel_" + i, root, typeof(UIPanel), typeof(StoryTextFade));
		}
		GameObject story = MenuObj("StoryAnimation", null, typeof(StoryAnimationEvents));
		// Nine events: seven CallScene events, then one to dismiss the last panel and one to load
		// the first level.
		var events = new (float, string)[9];
		// Each panel gets four seconds: i 0 fires CallScene1 at 1, i 6 fires CallScene7 at 25. The
		// dismiss at 29 and the level call at 30 follow.
		for (int i = 0; i < 7; i++) events[i] = (1 + 4 * i, "CallScene" + (i + 1));
		events[7] = (29, "DismissBackScene7");
		events[8] = (30, "CallFirstLevel");
		EngineHost.SetClip(story.AddComponent<Animation>(), "Story", events);
	}
}
