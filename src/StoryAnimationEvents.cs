using UnityEngine;

/// <summary>
/// Animation Event hooks that broadcast a panel id to every StoryTextFade. Id N brings in panel N
/// and dismisses panel N-1.
/// </summary>
public class StoryAnimationEvents : MonoBehaviour {

	// Callbacks
	// TextTags call panels
	public static event System.Action<int> OnCallScene;

	// Assing on animation
	public void CallScene1 () {
		// Animation Event
		if( OnCallScene != null ) {
			// Any panel whose id is 0 is never brought in by these calls.
			OnCallScene( 1 );
		}
	}
	
		public void CallScene2 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 2 );
		}
	}
	
		public void CallScene3 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 3 );
		}
	}
	
		public void CallScene4 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 4 );
		}
	}
	
		public void CallScene5 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 5 );
		}
	}
	
		public void CallScene6 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 6 );
		}
	}
	
		public void CallScene7 () {
		// Animation Event
		if( OnCallScene != null ) {
			OnCallScene( 7 );
		}
	}

		public void DismissBackScene7 () {
		// Animation Event
		if( OnCallScene != null ) {
			// Sends 8 so panel 7 gets its dismiss through the id == _id + 1 rule.
			OnCallScene( 8 );
		}
	}



	// Call Function
	public void CallFirstLevel() {
		UnitySingleton<IntroManager>.Instance.LoadFirstLevel();
	}

}
