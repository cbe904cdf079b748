/*
 * Raises the static dismiss event the first time this button is tapped, and
 * ChallengeInformationPanelControl listens to that event. The button's input delegate is
 * registered in Start.
 */
using UnityEngine;

public class ChallengeInformationDismissButton : MonoBehaviour
{
    // Private Fields.
    //=================
    private bool _hasTouched;

	// Public Fields.
	//================
    public static event System.Action OnDismissChallengeInformationPanel;

	// Public Methods.
	//=================
	public ChallengeInformationDismissButton()
    {
        // This is a constructor.
    }

	// Private Methods.
	//==================
	private void Start()
    {
        IUIObject button = (IUIObject)GetComponent(typeof(IUIObject));
        button.AddInputDelegate(DismissDelegate);
    }

    private void DismissDelegate(ref POINTER_INFO ptr)
    {
        // Touch up.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // _hasTouched is never cleared here, so the event fires at most once per component
            // instance and later taps are ignored.
            if (_hasTouched == false)
            {
                _hasTouched = true;

                if (OnDismissChallengeInformationPanel != null)
                {
                    OnDismissChallengeInformationPanel();
                }
            }
        }
    }
}
