/*
 * Shows the saved gold count in a SpriteText. The text is set in Awake and read again from
 * SaveData each time a card is acquired, since a purchase lowers the gold.
 */
using UnityEngine;

public class CurrentGoldCount : MonoBehaviour 
{
	private	SpriteText 		_spriteText;
	
	void Awake()
	{
		_spriteText = GetComponent<SpriteText>();
		_spriteText.Text = SaveData.GetInt( "SavedGoldCount", 0 ).ToString();
	}
	
	void OnEnable()
	{
		CardBigControl.OnAcquiredCard += CardAcquired;
	}
	
	void OnDisable()
	{
		CardBigControl.OnAcquiredCard -= CardAcquired;
	}
	
	void CardAcquired( int cardID )
	{
		_spriteText.Text = SaveData.GetInt( "SavedGoldCount", 0 ).ToString();
	}
}
