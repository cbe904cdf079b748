/*
 * Calls IntroManager.Skip on PRESS, so the skip happens as soon as the touch begins rather than on
 * a TAP like the menu buttons.
 */
using UnityEngine;

public class SkipButtonControl : MonoBehaviour
{
	
	void Start ()
	{
	    IUIObject inputObj = (IUIObject)GetComponent( typeof( IUIObject ) );
        inputObj.AddInputDelegate( SkipDelegate );
	}
	
	void SkipDelegate( ref POINTER_INFO ptr )
	{
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) 
        {
            UnitySingleton<IntroManager>.Instance.Skip();
        }
	}
}
