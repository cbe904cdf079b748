/*
 * Shows how many enemies remain. The label is filled from TimeLevelManager.totalEnemyCount in
 * Awake and refreshed from the same field each time the decrease event fires.
 */
using UnityEngine;

public class SackCounter : MonoBehaviour
{
    // Private Fields.
    //=================
    private SpriteText _spriteText;

    // Public Methods.
    //=================
	public SackCounter()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
	private void Awake()
    {
        _spriteText = GetComponent<SpriteText>();
        _spriteText.Text = UnitySingleton<TimeLevelManager>.Instance.totalEnemyCount.ToString();
    }

    private void OnEnable()
    {
        TimeLevelManager.OnDecreaseEnemyCount += DecreaseCounter;
    }

    private void OnDisable()
    {
        TimeLevelManager.OnDecreaseEnemyCount -= DecreaseCounter;
    }

    // Private Methods.
    //==================
    private void DecreaseCounter()
    {
        // The event carries no value, so the count is read again; this needs totalEnemyCount to be
        // updated before the event is raised.
        _spriteText.Text = UnitySingleton<TimeLevelManager>.Instance.totalEnemyCount.ToString();
    }	
}
