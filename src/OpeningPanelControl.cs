/*
 * Drives the main screen's panel from the menu manager's static events. A call to the opening
 * screen brings it in after 0.5 s. A call to card selection, game type selection, options, quit or
 * ad removal cancels any pending bring-in and dismisses it immediately. Once the transition at
 * index 3 ends, the panel is parked at (0, 100, 0).
 */
using UnityEngine;
using System.Collections;

public class OpeningPanelControl : MonoBehaviour
{
    private UIPanel _uiPanel;
    private Vector3 _safePosition = new Vector3(0f, 100f, 0f);
	// Use this for initialization
	void Awake () {
        // Awake runs before OnEnable, so _uiPanel and the transition-end hook are in place before
        // any event handler can run.
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);
        trans.AddTransitionEndDelegate(TransitionComplete);
	}

    void OnEnable() 
    {
        GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
        GuiManagerMainMenu.OnCallOpening += PanelBringInForward;
        GuiManagerMainMenu.OnCallCardSelection += PanelDismissBack;
        GuiManagerMainMenu.OnCallGameTypeSelection += PanelDismissBack;
        GuiManagerMainMenu.OnCallOptions += PanelDismissBack;
        GuiManagerMainMenu.OnCallQuitPanel += PanelDismissBack;
        GuiManagerMainMenu.OnCallRemoveAd += PanelDismissBack;
    }

    void OnDisable() 
    {
        GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
        GuiManagerMainMenu.OnCallOpening -= PanelBringInForward;
        GuiManagerMainMenu.OnCallCardSelection -= PanelDismissBack;
        GuiManagerMainMenu.OnCallGameTypeSelection -= PanelDismissBack;
        GuiManagerMainMenu.OnCallOptions -= PanelDismissBack;
        GuiManagerMainMenu.OnCallQuitPanel -= PanelDismissBack;
        GuiManagerMainMenu.OnCallRemoveAd -= PanelDismissBack;
    }

    void TransitionComplete(EZTransition _trans) 
    {
        transform.position = _safePosition;
    }

    IEnumerator BringInForward() 
    {
        // Example: when OnCallOptions fires, this panel starts "Dismiss Back" at once, while the
        // options panel waits 0.5 s before "Bring In Forward", so the two moves do not overlap
        // from the start.
        yield return new WaitForSeconds(0.5f);
        _uiPanel.StartTransition("Bring In Forward");
    }

    void BackButtonPressed() 
    {
        // RemoveAd is included here, unlike the moon panel's list, so a pending bring-in is also
        // cancelled on back from the ad-removal screen.
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options || 
            GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.CardSelection ||
            GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.QuitGame ||
            GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.RemoveAd)
        {
            StopCoroutine("BringInForward");
        }
    }

    void PanelBringInForward() 
    {
        StartCoroutine("BringInForward");
    }

    void PanelDismissBack() 
    {
        // Stopping first keeps a bring-in still in its 0.5 s wait from firing after the dismiss
        // has begun.
        StopCoroutine("BringInForward");
        _uiPanel.StartTransition("Dismiss Back");
    }
}
