/*
 * Shows a large card face-down or face-up from its saved acquired flag, and buys that card for
 * 1500 gold when MsgCardAcquired reaches it. The card number is the part of the GameObject name
 * after the first underscore. A purchase lowers the saved gold, sets the card's flags, adds one to
 * the card count, saves, and then raises OnAcquiredCard and CardInformation. With too little gold
 * it raises OnCallWarningPanel and switches the menu to the warning state instead.
 */
using UnityEngine;
using System;

public class CardBigControl : MonoBehaviour 
{
	public 	GameObject 				cardBackFaceG;
	public 	GameObject 				cardFrontFaceG;
	
	private int 					_cardID;
	
	private int 					cardPrice 			= 		1500;
	
	public static event Action<int> OnAcquiredCard;
	public static event Action<int, string, int> CardInformation;
	public static event Action OnCallWarningPanel;
	
	void Start ()
	{
		// For a name such as "Card_3", Split gives ["Card", "3"], so the id is 3; a name with no
		// underscore, or with no number after it, makes Start throw.
		_cardID = int.Parse( SplittedLevelName( this.gameObject.name )[1] );
		
		for( int i = 0 ; i < 12 ; i++ )
		{
			if( SaveData.GetBool( "Card_" + _cardID.ToString() + "_Acquired", false)){
				cardBackFaceG.SetActive( false );
				cardFrontFaceG.SetActive( true );
			}
			else{
				cardBackFaceG.SetActive( true );
				cardFrontFaceG.SetActive( false );
			}
		}
	}
	
	private string[] SplittedLevelName( string levelName )
	{
		char[] delimiter = new char[] { '_' };
		
		return levelName.Split( delimiter );
	}
	
	private string CardName( int currentCardId )
	{
		string cardName = string.Empty;
		
		// Ids 0 to 9 each map to a perk name, and MsgCardAcquired writes that name as a SaveData
		// flag on purchase.
		switch( currentCardId )
		{	
			case 0:
				cardName = "ExtraMana";
				break;
			case 1:
				cardName = "IncreaseLifeDropRate";
				break;
			case 2:
				cardName = "InvincibilityDurationIncreased";
				break;
			case 3:
				cardName = "HintForHiddenPlaces";
				break;
			case 4:
				cardName = "IncreaseGoldDropRate";
				break;
			case 5:
				cardName = "ExtraTimeOnChallengeLevels";
				break;
			case 6:
				cardName = "LifeDropChanceFromChests";
				break;
			case 7:
				cardName = "AidFromAlliance";
				break;
			case 8:
				cardName = "ExtraOneTimeLife";
				break;
			case 9:
				cardName = "FullManaOnStartup";
				break;
		}
		
		return cardName;
	}
	
	void MsgCardAcquired()
	{
		int currentSavedGold = SaveData.GetInt("SavedGoldCount", 0);
		
		// Example: 1200 saved gold is below the 1500 price, so nothing is spent or written and
		// only the warning path runs.
		if( currentSavedGold < cardPrice )
		{
			if( OnCallWarningPanel != null )
				OnCallWarningPanel();
				
			UnitySingleton<GuiManagerMainMenu>.Instance.menuState = GuiManagerMainMenu.MenuState.CardBuyingWarning;
			return;
		}
		
		//Play SFX of buying card
		if( UnitySingleton<MainMenuManager>.Instance.sfxBuyCard != null )
    	{
			UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxBuyCard, 1.0f );
		}
		
		//Decrease gold restorage
		currentSavedGold = currentSavedGold - cardPrice;
		
		SaveData.SetInt("SavedGoldCount", currentSavedGold, false);
		
		//Card has been open
		SaveData.SetBool( "Card_" + _cardID.ToString() + "_Acquired", true, false );
		
		//Enables Cardfront and disables back
		cardBackFaceG.SetActive( false );
		cardFrontFaceG.SetActive( true );
		
		// The card id also indexes MainMenuManager's per-card sound array.
		if( UnitySingleton<MainMenuManager>.Instance.sfxCardSpesific[ _cardID ] != null )
		{
			UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxCardSpesific[ _cardID ], 1.0f );
		}
		
		string cardName = CardName( _cardID );
		SaveData.SetBool( cardName, true, false );
		
		// The count is read before the increment, so CardInformation gets the new total, cardCount
		// + 1.
		int cardCount = SaveData.GetInt("CurrentCardCount", 0);
		
		SaveData.SetInt( "CurrentCardCount", ( cardCount + 1 ), false );
		
		SaveData.Save();
		
		
		
		// The events fire only after every SaveData write, so listeners such as the gold display
		// read the already reduced gold.
		if( OnAcquiredCard != null )
			OnAcquiredCard( _cardID );
		
		if( CardInformation != null )
			CardInformation( _cardID, cardName, ( cardCount + 1 ) );
	}
}
