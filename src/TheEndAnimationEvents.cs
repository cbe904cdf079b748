using UnityEngine;

/// <summary>
/// Animation Event hooks for the ending; listeners are TheEndTextFade panels using the same
/// bring-in and dismiss rule.
/// </summary>
public class TheEndAnimationEvents : MonoBehaviour {

	// Callbacks
	// TextTags call panels
	public static event System.Action<int> OnCallScene;
	// Fire Event For Story End Callback
	public static event System.Action OnEndOfStory;

	// Assing on animation
	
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

		public void DismissBackScene5 () {
		// Animation Event
		if( OnCallScene != null ) {
			// Sends 6, which dismisses panel 5.
			OnCallScene( 6 );
		}
	}
	
		public void CallTheEndText () {
		// Animation Event
		if( OnCallScene != null ) {
			// Sends 8, not 7: panel 8 is brought in and panel 7 dismissed.
			OnCallScene( 8 );
		}
		if( OnEndOfStory != null ) {
			// Raised after the panel broadcast, so panel 8 has already started its transition.
			OnEndOfStory();
		}
	}

	public void CallMainMenu() {
		UnitySingleton<TheEndManager>.Instance.LoadMainMenu();
	}

}
