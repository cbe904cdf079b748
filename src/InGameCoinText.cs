/*
 * Keeps a label showing the gold count. It is filled from GameManager's total in Awake, then
 * overwritten with the value carried by each collect-gold event.
 */
using UnityEngine;

public class InGameCoinText : MonoBehaviour
{
    // Private Fields.
    //=================
    private SpriteText _spriteText;

    // Public Methods.
    //=================
	public InGameCoinText()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
	private void Awake()
    {
        _spriteText = GetComponent<SpriteText>();
        _spriteText.Text = UnitySingleton<GameManager>.Instance.goldCountTotal.ToString();
    }

    private void OnEnable()
    {
        GameManager.OnCollectGold += CollectGold;
    }

    private void OnDisable()
    {
        GameManager.OnCollectGold -= CollectGold;
    }

    // Private Methods.
    //==================
    private void CollectGold(int goldCount)
    {
        // The number shown is the event argument and is not read again from GameManager, so the
        // label matches whatever value the event passes.
        _spriteText.Text = goldCount.ToString();
    }
}
