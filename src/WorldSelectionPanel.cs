/*
 * Controls the world selection panel between game type selection and the three level panels.
 * OnCallWordSelection brings it in after 0.5 s. Calling any world's level panel dismisses it. Back
 * pressed in the WorldSelection state dismisses it and returns to game type selection. It starts
 * at (0, 100, 0) and goes back there when the index-3 transition ends.
 */
using UnityEngine;
using System.Collections;

public class WorldSelectionPanel : MonoBehaviour
{
    private UIPanel _uiPanel;
    private Vector3 _safePosition = new Vector3(0f, 100f, 0f);
    void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);
        trans.AddTransitionEndDelegate(TransitionComplete);
    }

    void OnEnable() 
    {
        GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
        GuiManagerMainMenu.OnCallWordSelection += PanelBringInForward;
        // Example: choosing world 2 fires OnCallWorld2Levels. This panel starts "Dismiss Back" at
        // once, while World2LevelsPanel waits 0.5 s before bringing itself in.
        GuiManagerMainMenu.OnCallWorld1Levels += PanelDismissBack;
        GuiManagerMainMenu.OnCallWorld2Levels += PanelDismissBack;
        GuiManagerMainMenu.OnCallWorld3Levels += PanelDismissBack;
    }

    void OnDisable() 
    {
        GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
        GuiManagerMainMenu.OnCallWordSelection -= PanelBringInForward;
        GuiManagerMainMenu.OnCallWorld1Levels -= PanelDismissBack;
        GuiManagerMainMenu.OnCallWorld2Levels -= PanelDismissBack;
        GuiManagerMainMenu.OnCallWorld3Levels -= PanelDismissBack;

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
        // The state check keeps this panel from reacting to back while a level panel is showing;
        // that panel calls this one back instead.
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.WorldSelection) 
        {
            StopCoroutine("BringInForward");
            PanelDismissBack();
            GuiManagerMainMenu.Instance.CallGameTypeSelectionPanel();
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
