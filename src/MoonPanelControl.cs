/*
 * Slides a main-menu panel in and out in step with the menu manager's static events. Opening the
 * main screen brings it in after a half-second delay, and moving to card selection, game type
 * selection, options, quit or ad removal dismisses it at once. When the UIPanel's transition at
 * index 3 ends, the panel is moved to (0, -7, 0).
 */
using UnityEngine;
using System.Collections;

public class MoonPanelControl : MonoBehaviour
{
    private UIPanel _uiPanel;
    /// <summary>
    /// Applied only when the index-3 transition ends; this class has no Start, so nothing moves the
    /// panel here before that.
    /// </summary>
    private Vector3 _safePosition = new Vector3(0f, -7f, 0f);
    void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);
        trans.AddTransitionEndDelegate(TransitionComplete);
    }

    void OnEnable()
    {
        // Handlers added here are removed in OnDisable, so the static events stop calling this
        // panel while it is disabled or destroyed.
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
        yield return new WaitForSeconds(0.5f);
        _uiPanel.StartTransition("Bring In Forward");
    }

    void BackButtonPressed()
    {
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options ||
            GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.CardSelection ||
            GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.QuitGame)
        {
            // In these three states a bring-in still waiting on its delay is cancelled, but the
            // panel itself is not dismissed.
            StopCoroutine("BringInForward");
        }
    }

    void PanelBringInForward()
    {
        // Started by name so that StopCoroutine("BringInForward") can cancel it, because Unity
        // only stops string-started coroutines by name.
        StartCoroutine("BringInForward");
    }

    void PanelDismissBack()
    {
        StopCoroutine("BringInForward");
        _uiPanel.StartTransition("Dismiss Back");
    }
}
