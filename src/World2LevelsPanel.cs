/*
 * Controls the world 2 level-selection panel. OnCallWorld2Levels brings it in after 0.5 s. Back
 * pressed in the World2LevelSelection state dismisses it and returns to world selection. It starts
 * at (0, 100, 0) and goes back there when the index-3 transition ends.
 */
using UnityEngine;
using System.Collections;

public class World2LevelsPanel : MonoBehaviour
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

    void OnEnable() 
    {
        GuiManagerMainMenu.OnPressedBackButton += BackButtonPressed;
        GuiManagerMainMenu.OnCallWorld2Levels += PanelBringInForward;
    }

    void OnDisable() 
    {
        GuiManagerMainMenu.OnPressedBackButton -= BackButtonPressed;
        GuiManagerMainMenu.OnCallWorld2Levels -= PanelBringInForward;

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
        // Only this state responds. The order is: cancel a waiting bring-in, dismiss, then ask for
        // the world selection panel, which OnCallWordSelection brings back in after its own delay.
        if (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World2LevelSelection) 
        {
            StopCoroutine("BringInForward");
            PanelDismissBack();
            GuiManagerMainMenu.Instance.CallWorldSelectionPanel();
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
