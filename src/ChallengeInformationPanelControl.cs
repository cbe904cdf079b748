/*
 * Plays the panel's "Dismiss Back" transition when the dismiss button is tapped or GameManager
 * reports that the game has started. When the transition at index 3 ends, the panel is moved to
 * the fixed position (0, 100, 0). Both event subscriptions follow the component's enabled state,
 * so a disabled panel ignores them.
 */
using UnityEngine;

public class ChallengeInformationPanelControl: MonoBehaviour
{
	// Private Fields.
	//=================
	private UIPanel _uiPanel;
	private Vector3 _safePosition = new Vector3(0.0f, 100.0f, 0.0f);

	// Public Methods.
	//=================
	public ChallengeInformationPanelControl()
	{
		// This is a constructor.
	}

	// Unity Methods.
	//================
	private void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        // Only the transition at index 3 gets the end delegate; any other transition leaves the
        // panel where it finishes.
        EZTransition trans = _uiPanel.GetTransition(3);

        trans.AddTransitionEndDelegate(TransitionComplete);
    }

	private void OnEnable()
    {
        ChallengeInformationDismissButton.OnDismissChallengeInformationPanel += DismissPanel;
        GameManager.OnGameHasStarted += DismissPanel;
    }

    private void OnDisable()
    {
        ChallengeInformationDismissButton.OnDismissChallengeInformationPanel -= DismissPanel;
        GameManager.OnGameHasStarted -= DismissPanel;
    }
	
	// Private Methods.
	//==================
	private void TransitionComplete(EZTransition _trans)
    {
        _uiPanel.transform.position = _safePosition;
    }

	private void DismissPanel()
    {
        _uiPanel.StartTransition("Dismiss Back");
    }
}
