/*
 * Sends MsgCardAcquired to rootObject when the buy button is tapped in the card-buying state. When
 * the buying panel is called, the button also moves gamepad focus onto itself.
 */
using UnityEngine;
using System.Collections;

public class BuyButtonControl : MonoBehaviour 
{
	public GameObject rootObject;

	void OnEnable()
	{
		GuiManagerMainMenu.OnCallCardBuyingPanel += Focus;
	}
	
	void OnDisable()
	{
		GuiManagerMainMenu.OnCallCardBuyingPanel -= Focus;
	}
    
	void Start()
	{
	    IUIObject inputObj = (IUIObject)GetComponent( typeof( IUIObject ) );
        inputObj.AddInputDelegate( BuyButtonDelegate );
	}
	
	void BuyButtonDelegate( ref POINTER_INFO ptr )
	{
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && 
        	UnitySingleton<GuiManagerMainMenu>.Instance.menuState == GuiManagerMainMenu.MenuState.CardBuying) 
        {
        	rootObject.SendMessage ("MsgCardAcquired", SendMessageOptions.DontRequireReceiver);
        }
	}
	
	private void Focus()
	{
		StartCoroutine("CheckPosition");
	}
	
	private IEnumerator CheckPosition()
	{
		// Waits one frame before reading the position, so the check sees where the button is after
		// the frame in which the panel was called.
		yield return null;
		
		// Focus is taken only when the button sits below y = 0.
		if( transform.position.y < 0)
		{
			UIGamepadManager.instance.HoverFocusTo( this.gameObject );
		}
	}
}
