/*
 * Each time GameManager reports the game paused, moves gamepad hover focus to this object, so a
 * controller user starts here when the pause menu opens.
 */
using UnityEngine;

public class ResumeButtonFocus : MonoBehaviour
{
    // Public Methods.
    //=================
    public ResumeButtonFocus()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
    private void OnEnable()
    {
        GameManager.OnPauseTheGame += PauseGame;
    }

    private void OnDisable()
    {
        GameManager.OnPauseTheGame -= PauseGame;
    }

    // Private Methods.
    //==================
    private void PauseGame(bool paused)
    {
        // Unpause events, where paused is false, leave the focus unchanged.
        if (paused == true)
        {
            UIGamepadManager.instance.HoverFocusTo(gameObject);
        }
    }
}
