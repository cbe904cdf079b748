/*
 * Label showing the saved TotalVillagerCount, or 0 if none is saved; it is read once in Awake and
 * not refreshed.
 */
using UnityEngine;

public class SavedVillagerCount : MonoBehaviour
{
	private SpriteText _spriteText;

	private void Awake()
	{
		this._spriteText = base.GetComponent<SpriteText>();
		this._spriteText.Text = SaveData.GetInt("TotalVillagerCount", 0).ToString();
	}
}
