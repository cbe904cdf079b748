/*
 * Shows and hides the options panel. OnCallOptions brings it in after 0.5 s. Opening the controls,
 * joypad graphic, credits or reset panel dismisses it. Back pressed while the menu is in the
 * Options state dismisses it and returns to the opening screen. The panel starts at (0, 100, 0)
 * and returns there whenever the index-3 transition ends.
 */
using UnityEngine;
using System.Collections;

public class OptionsPanelControl : MonoBehaviour
{
    private UIPanel _uiPanel;
    private Vector3 _safePosition = new Vector3(0f, 100f, 0f);
    // Use this for initialization
    void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);
        trans.AddTransitionEndDelegate(TransitionComplete);
    }

    void OnEnable() {
        GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
		GuiManagerMainMenu.OnCallOptions += PanelBringInForward;
        GuiManagerMainMenu.OnCallConfigureControls += PanelDismissBack;
        GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel += PanelDismissBack;
        GuiManagerMainMenu.OnCallCreditsPanel += PanelDismissBack;
        GuiManagerMainMenu.OnCallResetPanel += PanelDismissBack;
    }

    void OnDisable() {
        GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallOptions -= PanelBringInForward;
        GuiManagerMainMenu.OnCallConfigureControls -= PanelDismissBack;
        GuiManagerMainMenu.OnCallAndroidTvJoyPadGraphicPanel -= PanelDismissBack;
        GuiManagerMainMenu.OnCallCreditsPanel -= PanelDismissBack;
        GuiManagerMainMenu.OnCallResetPanel -= PanelDismissBack;
    }

    void Start() 
    {
        // Places the panel at the parked position before its first transition.
        transform.position = _safePosition;
    }

    void TransitionComplete(EZTransition _trans)
    {
        transform.position = _safePosition;
    }

    IEnumerator BringInForward()
    {
        yield return new WaitForSeconds(0.5f);
        _uiPanel.StartTransition("Bring In Forward");
    }

    void BackButtonPressed() 
    {
        // Back is acted on only in the Options state. In any other state the child panel that is
        // showing handles it; for example, the reset panel sends the menu back here through
        // CallOptionsPanel.
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options) 
        {
            // Cancels a bring-in still in its delay, then dismisses, then asks the manager for the
            // opening panel. Without this step the panel could come back in after leaving.
            StopCoroutine("BringInForward");
            PanelDismissBack();
            GuiManagerMainMenu.Instance.CallOpeningPanel();
        }
    }

    void PanelBringInForward() 
    {
        StartCoroutine("BringInForward");
    }

    void PanelDismissBack() 
    {
        StopCoroutine("BringInForward");
        _uiPanel.StartTransition("Dismiss Back");
    }
}
