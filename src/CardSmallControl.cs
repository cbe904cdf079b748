/*
 * Drives a small card thumbnail in the card-selection panel. The card starts face-down unless
 * saved as acquired, and turns face-up when CardBigControl reports that same card bought. A tap in
 * the selection state raises OnCallSelectedCard with the card number and opens the buying panel.
 * Its front renderers are shown when a selection transition completes and hidden when one starts,
 * except on owned cards. The card number comes from root's name, and gamepad focus goes to the
 * card matching the saved FirstCardToHover value.
 */
using UnityEngine;
using System;

public class CardSmallControl : MonoBehaviour 
{
	public 	MeshRenderer 	cardBackface;
	public 	GameObject 		root;
	private int 			_cardID;
	private MeshRenderer[] 	_cardFrontFace;
	/// <summary>
	/// _cardAcquired is set by a purchase in this session, and _cardHasBeenAcquired comes from the
	/// save at Start.
	/// </summary>
	private bool 			_cardAcquired = false;
	private bool			_cardHasBeenAcquired = false;	
	
	private int				_hoverCardId;
	
	public static event Action<int> OnCallSelectedCard;
	
	void Awake()
	{
		// GetComponentsInChildren also searches this GameObject, so any MeshRenderer on the card
		// itself is in the front-face array too.
		_cardFrontFace = GetComponentsInChildren<MeshRenderer>();
	}
	
	void OnEnable()
	{
		CardBigControl.OnAcquiredCard += CardAcquired;
		CardSelectionPanel.OnCompletedTransitionCardSelection += ActivateCardFrontFace;
		CardSelectionPanel.OnStartedTranstitionCardSelection += DeactivateCardFrontFace;
		
		GuiManagerMainMenu.OnCallCardSelection += Focus;
	}
	
	void OnDisable()
	{
		CardBigControl.OnAcquiredCard -= CardAcquired;
		CardSelectionPanel.OnCompletedTransitionCardSelection -= ActivateCardFrontFace;
		CardSelectionPanel.OnStartedTranstitionCardSelection -= DeactivateCardFrontFace;
		
		GuiManagerMainMenu.OnCallCardSelection -= Focus;
	}
	
	void Start()
	{
		_cardID = int.Parse( SplittedLevelName( root.name )[1] );
		
		// With no saved value, the default "Default_0" yields 0, so card 0 takes focus.
		_hoverCardId = int.Parse( SplittedLevelName( SaveData.GetString( "FirstCardToHover", "Default_0" ) )[1] );
		
		//If card has been bought earlier - enable frontface from the beginning
		
		foreach( MeshRenderer meshRen in _cardFrontFace )
		{
			// Every front renderer starts hidden; DisableBackFace turns them back on for a card
			// saved as owned.
			meshRen.enabled = false;
		}
		
		_cardHasBeenAcquired = SaveData.GetBool( "Card_" + _cardID.ToString() + "_Acquired", false );
		if( _cardHasBeenAcquired )
		{
			DisableBackFace();
		}
		
		
		//Register button
		IUIObject inputObj = (IUIObject)	GetComponent( typeof( IUIObject ) );
        inputObj.AddInputDelegate( 			CardSmallButtonDelegate );
	}
	
	void CardSmallButtonDelegate( ref POINTER_INFO ptr )
	{
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardSelection ) 
        {
        	if( OnCallSelectedCard != null )
        	{
        		// Raised before CallCardBuyingPanel, so listeners know the chosen card by the time
        		// the panel opens.
        		OnCallSelectedCard(_cardID);
        	}
        	
        	UnitySingleton<GuiManagerMainMenu>.Instance.CallCardBuyingPanel();
        	
        	if( UnitySingleton<MainMenuManager>.Instance.sfxCardFocus != null )
    		{
				UnitySingleton<AudioManager>.Instance.PlayOneShot( UnitySingleton<MainMenuManager>.Instance.sfxCardFocus, 1.0f );
			}
        }
	}
	
	private string[] SplittedLevelName( string levelName )
	{
		char[] delimiter = new char[] { '_' };
		
		return levelName.Split( delimiter );
	}
	
	private void DisableBackFace()
	{
		cardBackface.enabled = false;
		foreach( MeshRenderer meshRen in _cardFrontFace )
		{
			meshRen.enabled = true;
		}
	}
	
	private void CardAcquired( int cardID )
	{
		if( cardID == _cardID)
		{
			DisableBackFace();
			
			_cardAcquired = true;
		}
	}
	
	private void ActivateCardFrontFace()
	{
		foreach( MeshRenderer meshRen in _cardFrontFace )
		{
			meshRen.enabled = true;
		}
	}
	
	private void DeactivateCardFrontFace()
	{
		// Either flag keeps an owned card's front visible when a transition starts.
		if( !_cardAcquired && !_cardHasBeenAcquired )
		{
			foreach( MeshRenderer meshRen in _cardFrontFace )
			{
				meshRen.enabled = false;
			}
		}
	}
	
	
	
	
	
	private void Focus()
	{
		// Every small card gets this call when card selection opens; only the card matching the
		// saved id takes focus.
		if( _cardID == _hoverCardId)
		{
			UIGamepadManager.instance.HoverFocusTo( this.gameObject );
		}
	}
}
