/*
 * Dims the background behind the overlay screens. Calls to options, card selection, game type
 * selection, quit or ad removal bring it in with no delay. A call to the opening screen dismisses
 * it. A flag keeps it from repeating a transition it has already made. It starts at (0, 100, 0)
 * and returns there after the index-3 transition ends.
 */
using UnityEngine;

public class SemiBlackPanel : MonoBehaviour
{
    private UIPanel _uiPanel;
    /// <summary>
    /// True from the start of a bring-in until the next dismiss, and false at start-up.
    /// </summary>
    private bool _panelActive;

    private Vector3 _safePosition = new Vector3(0f, 100f, 0f);
    // Use this for initialization
    void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);
        trans.AddTransitionEndDelegate(TransitionComplete);
    }

    void OnEnable() 
    {
        GuiManagerMainMenu.OnCallOpening += PanelDismissBack;
        GuiManagerMainMenu.OnCallOptions += PanelBringInForward;
        GuiManagerMainMenu.OnCallCardSelection += PanelBringInForward;
        GuiManagerMainMenu.OnCallGameTypeSelection += PanelBringInForward;
        GuiManagerMainMenu.OnCallQuitPanel += PanelBringInForward;
        GuiManagerMainMenu.OnCallRemoveAd += PanelBringInForward;
    }

    void OnDisable() 
    {
        GuiManagerMainMenu.OnCallOpening -= PanelDismissBack;
        GuiManagerMainMenu.OnCallOptions -= PanelBringInForward;
        GuiManagerMainMenu.OnCallCardSelection -= PanelBringInForward;
        GuiManagerMainMenu.OnCallGameTypeSelection -= PanelBringInForward;
        GuiManagerMainMenu.OnCallQuitPanel -= PanelBringInForward;
        GuiManagerMainMenu.OnCallRemoveAd -= PanelBringInForward;
    }

    void Start() 
    {
        transform.position = _safePosition;
    }

    void TransitionComplete(EZTransition _trans)
    {
        transform.position = _safePosition;
    }

    void PanelBringInForward() 
    {
        // Example: going from options straight to card selection fires two bring-in calls. Only
        // the first starts the transition, so the panel stays put instead of replaying it.
        if (_panelActive == false)
        {
            _panelActive = true;
            _uiPanel.StartTransition("Bring In Forward");
        }
    }

    void PanelDismissBack() 
    {
        // A dismiss with no earlier bring-in does nothing, so returning to the opening screen at
        // start-up starts no transition.
        if (_panelActive == true)
        {
            _panelActive = false;
            _uiPanel.StartTransition("Dismiss Back");
        }
    }
}
