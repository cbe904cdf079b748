/*
 * Whenever GameManager raises its end-of-level event, shows the level's best time cut to two
 * decimals, with a '' suffix.
 */
using UnityEngine;

public class ChallengeModeBestTime: MonoBehaviour
{
    // Private Fields.
    //=================
    private SpriteText _spriteText;

	// Public Methods.
	//=================
	public ChallengeModeBestTime()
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

    // Private Methods.
    //==================
    private void EndOfLevel()
    {
        // Flooring value×100 and then dividing by 100 truncates rather than rounds: 12.347 becomes
        // 1234.7, floors to 1234 and is shown as "12.34''".
        _spriteText.Text = ((Mathf.Floor(UnitySingleton<TimeLevelManager>.Instance.bestTime * 100.0f)) / 100.0f).ToString() + "''";
    }
}
