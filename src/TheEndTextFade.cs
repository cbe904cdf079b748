/*
 * Drives a UI panel whose number is the part after the first underscore in its object name. While
 * the panel is enabled, an ending scene event brings it in when the event matches that number and
 * dismisses it on the next number.
 */
using UnityEngine;

public class TheEndTextFade : MonoBehaviour {

	private UIPanel _uiPanel;
	private int _id;

	void Awake () {
		_uiPanel = GetComponent<UIPanel>();	
		_id = int.Parse( SplittedLevelName(gameObject.name)[1] );
	}

	void OnEnable() {
		TheEndAnimationEvents.OnCallScene += CallPanel;
	}

	void OnDisable() {
		TheEndAnimationEvents.OnCallScene -= CallPanel;
	}

	string[] SplittedLevelName( string levelName ){
		char[] delimiter = new char[] { '_' };
		return levelName.Split(delimiter);
	}

	/// <summary>
	/// Every event unblocks UI input, even one for another panel; for example, a panel named Text_5
	/// comes in on 5 and leaves on 6.
	/// </summary>
	void CallPanel( int id ) {
		if( id == _id ){ // Bring In
			_uiPanel.StartTransition("Bring In Forward");
		} else if( id == _id + 1 ) { // Dismiss
			_uiPanel.StartTransition("Dismiss Back");
		}
		UIManager.instance.blockInput = false;
	}
}
