/*
 * Pulses the label's alpha on the opening screen and stops with full white once another menu panel
 * is called. Awake starts the pulse and the opening event starts it again. The game type
 * selection, options and card selection events stop it. While running, the coroutine updates the
 * colour once per frame as long as _canAnimate is true.
 */
using UnityEngine;
using System.Collections;

public class TextFlashEffect : MonoBehaviour
{
    // Private Fields.
    //=================
    private SpriteText _spriteText;
    private bool _canAnimate;
    private Color _textColor = Color.white;

    // Public Methods.
    //=================
    public TextFlashEffect()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //=================
    private void Awake()
    {
        _spriteText = GetComponent<SpriteText>();

        EnableAnimation();
    }

    private void OnEnable()
    {
        GuiManagerMainMenu.OnCallOpening += EnableAnimation;
        GuiManagerMainMenu.OnCallGameTypeSelection += DisableAnimation;
        GuiManagerMainMenu.OnCallOptions += DisableAnimation;
        GuiManagerMainMenu.OnCallCardSelection += DisableAnimation;
    }

    private void OnDisable()
    {
        GuiManagerMainMenu.OnCallOpening -= EnableAnimation;
        GuiManagerMainMenu.OnCallGameTypeSelection -= DisableAnimation;
        GuiManagerMainMenu.OnCallOptions -= DisableAnimation;
        GuiManagerMainMenu.OnCallCardSelection -= DisableAnimation;
    }

    // Private Methods.
    //====================
    private IEnumerator AnimateText()
    {
        while (_canAnimate == true)
        {
            // The sine of 3×time is mapped from [-1, 1] to [0, 1]. At t=0 alpha is 0.5, at t≈0.52
            // s it peaks at 1, and a full cycle takes 2π/3 ≈ 2.09 s.
            _textColor.a = (Mathf.Sin(Time.time * 3.0f) + 1.0f) * 0.5f;
            // Only the alpha of _textColor changes, so the RGB part stays white.
            _spriteText.Color = _textColor;

            yield return null;
        }
    }

    private void EnableAnimation()
    {
        _canAnimate = true;

        StartCoroutine("AnimateText");
    }

    private void DisableAnimation()
    {
        // Clearing the flag alone would end the loop only on the next frame. StopCoroutine ends it
        // now, so the loop cannot overwrite the white colour set below.
        _canAnimate = false;

        StopCoroutine("AnimateText");

        _spriteText.Color = Color.white;
    }
}
