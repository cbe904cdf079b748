/*
 * Controls the quit-confirmation panel. OnCallQuitPanel brings it in after 0.5 s. Back pressed in
 * the QuitGame state dismisses it and returns to the opening screen. It starts at (0, 100, 0) and
 * goes back there when the index-3 transition ends.
 */
using UnityEngine;
using System.Collections;

public class QuitPanelControl : MonoBehaviour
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
		GuiManagerMainMenu.OnCallQuitPanel += PanelBringInForward;
    }

    void OnDisable() {
        GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
		GuiManagerMainMenu.OnCallQuitPanel -= PanelBringInForward;
    }

    void Start() 
    {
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
        // Every panel receives OnPressedBackButton, so this state check makes only the panel
        // matching the current screen respond. The order is: cancel any pending bring-in, dismiss,
        // then call the opening panel.
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.QuitGame) 
        {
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
