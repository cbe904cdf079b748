/*
 * On each end-of-level event, shows the current level time from TimeLevelManager, cut to two
 * decimals, with a '' suffix.
 */
using UnityEngine;

public class ChallengeModeCurrentTime : MonoBehaviour
{
    // Private Fields.
    //=================
    private SpriteText _spriteText;

    // Public Methods.
    //=================
	public ChallengeModeCurrentTime()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
	private void Awake()
    {
        _spriteText = GetComponent<SpriteText>();
    }

	private void OnEnable()
    {
        GameManager.OnEndOfLevel += EndOfLevel;
    }

    private void OnDisable()
    {
        GameManager.OnEndOfLevel -= EndOfLevel;
    }

	private void EndOfLevel()
    {
        // The value is truncated, not rounded: 9.999 becomes 999.9, floors to 999 and is shown as
        // "9.99''".
        _spriteText.Text = ((Mathf.Floor(UnitySingleton<TimeLevelManager>.Instance.currentTime *100.0f))/100.0f).ToString() + "''";
    }
}
