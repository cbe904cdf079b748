/*
 * Lets a gamepad drive the menu controls by faking pointer events. Focus moves between controls
 * through UIGamepadCompass neighbours, and Fire1 or registered hotkeys send TAP, PRESS and RELEASE
 * to them. Each frame, Update chooses between gamepad and pointer input, then polls the stick with
 * a deadzone and an accelerating repeat, and checks the buttons. HoverFocusTo is the path that
 * changes focus: it sends MOVE to the new control and MOVE_OFF to the old one, and remembers the
 * last hovered item of each scroll list. Other scripts reach the manager through the lazily found
 * static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIGamepadManager : MonoBehaviour {
    static UIGamepadManager s_Instance = null;
    /// <summary>
    /// Found on first use with FindObjectOfType and cached; it is null when the scene has none, and
    /// the error is logged only in the editor.
    /// </summary>
    public static UIGamepadManager instance {
        get {
            if ( s_Instance == null ) {
                s_Instance = FindObjectOfType( typeof( UIGamepadManager ) ) as UIGamepadManager;
                if ( s_Instance == null && Application.isEditor)   {
                    Debug.LogError( "Could not locate a UIGampadManager object. You should have exactly one UIGampadManager in the scene." );
                }
            }
            return s_Instance;
        }
    }
    
    /// <summary>
    /// Same lookup as instance but without the error log, so callers can test for a manager first.
    /// </summary>
    public static bool Exists()
    {
        if ( s_Instance == null )
        {
            s_Instance = FindObjectOfType( typeof( UIGamepadManager ) ) as UIGamepadManager;
        }
        return s_Instance != null;
    }
    
    
    
    public enum GAMEPAD_DIRECTION
    {
        UP, DOWN, LEFT, RIGHT, NONE
    }
    /// <summary>
    /// Pairs an input-manager button name with the control that button taps.
    /// </summary>
    public class HotkeyInfo
    {
        public string trigger;
        public AutoSpriteControlBase control;
        public HotkeyInfo( string theTrigger, AutoSpriteControlBase theControl )
        {
            trigger = theTrigger;
            control = theControl;
        }
    }
    List<HotkeyInfo> hotkeys;
    
    /// <summary>
    /// Per-scroll-list memory, kept in infoDict under the list GameObject's instance id.
    /// </summary>
    public class UIGamepadInfo
    {
        public UIListButton lastHoveredListButton;
    }
    
    /// <summary>
    /// Seconds the stick must be held before the first repeat move; see PollGamepadStick for how it
    /// shrinks.
    /// </summary>
    public float                scrollTimeThreshold = 0.5f;
    /// <summary>
    /// Seconds between showing a non-repeating UIButton as active and sending it TAP.
    /// </summary>
    public float                invokeDelayOnTap;
    public bool                 mirrorCompasses = true;
    public float                listEaseTime = 0.25f;
    public EZAnimation.EASING_TYPE  listEaseType = EZAnimation.EASING_TYPE.Linear;
    
    /// <summary>
    /// Stick values between -0.65 and 0.65 count as centred.
    /// </summary>
    private float               deadzone = 0.65f;
    private bool                useGamepad = false;
    private bool                gamepadAvailable = false;
    private bool                useGamepadIfAvailable = true;
    private UIManager           uiManager;
    /// <summary>
    /// Control currently hovered by the gamepad; it gets MOVE_OFF when focus leaves it.
    /// </summary>
    private AutoSpriteControlBase activeControl;
    /// <summary>
    /// Set on Fire1 down and read on Fire1 up.
    /// </summary>
    private AutoSpriteControlBase pressedControl;
    /// <summary>
    /// Compass of activeControl; navigation starts from it, and a null value makes the next move
    /// search for something to focus.
    /// </summary>
    private UIGamepadCompass    activeCompass;
    
    private Dictionary<int,UIGamepadInfo> infoDict;
    
    /// <summary>
    /// True while a delayed tap runs, which stops Update from polling.
    /// </summary>
    private bool                skipInputPolling;
    /// <summary>
    /// One pointer event shared by every faked input and reset before each use.
    /// </summary>
    private POINTER_INFO        ptr = new POINTER_INFO();
    
    /// <summary>
    /// Fallback focus target, also used to seed activeControl when the gamepad takes over.
    /// </summary>
    private GameObject          firstHoverObject;
    
    //---------------------------------  ^ public ^ -- v private v -------------------------------------------------------------------------------
    
    void Awake()
    {
        hotkeys = new List<HotkeyInfo>();
        ptr = new POINTER_INFO();
        // Sampled once; a controller plugged in later is only picked up through stick movement in
        // CheckActiveInputMethod. An unplugged controller may leave an empty name, which doesn't count.
        gamepadAvailable = ( System.Array.FindAll( Input.GetJoystickNames(), name => name != "" ).Length > 0 ) ? true : false;
        
        // With useGamepadIfAvailable off, gamepad mode stays off at start whatever is plugged in.
        if ( useGamepadIfAvailable )
        {
            useGamepad = gamepadAvailable;
        }
        else
        {
            useGamepad = false;
        }
        // Both per-axis repeat intervals start at the configured threshold.
        scrollTimeThresholdVertical = scrollTimeThreshold;
        scrollTimeThresholdHorizontal = scrollTimeThreshold;
        infoDict = new Dictionary<int, UIGamepadInfo>();
    }
    
    void Start()
    {
    	uiManager = gameObject.GetComponent<UIManager>();
    }
    
    void OnDestroy() 
    {
        s_Instance = null;
    }
    
    public void RegisterHotkey( string theTrigger, AutoSpriteControlBase theControl )
    {
        hotkeys.Add( new HotkeyInfo( theTrigger, theControl ) );
    }
    
    public bool GetIfUsingGamepad()
    {
        return useGamepad;
    }
    
    
    public UIGamepadInfo GetUIGamepadInfo( GameObject theGO )
    {
        // Entries are created on demand, so every GameObject passed in gets one that lives as long
        // as the manager.
        if ( !infoDict.ContainsKey( theGO.GetInstanceID() ) )
        {
            infoDict.Add( theGO.GetInstanceID(),  new UIGamepadInfo() );
        }
        return infoDict[ theGO.GetInstanceID() ];
    }
    
    private void RemoveHoverFrom( AutoSpriteControlBase unfocusedControl )
    {
        if ( unfocusedControl == null )
        {
        	return;
        }
        // MOVE_OFF tells the control the pointer has left it, so it stops being hovered.
        ptr.Reset( 0 );
        ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_OFF;
        unfocusedControl.OnInput( ptr );
    }
    
    /// <summary>
    /// Moves focus to the object: the new control gets MOVE first, then the previous one, if another,
    /// gets MOVE_OFF. The first object ever passed in is remembered as a fallback target even when the
    /// gamepad is not in use.
    /// </summary>
    public void HoverFocusTo( GameObject focusObject )
    {
        if ( firstHoverObject == null )
        {
            firstHoverObject = focusObject;
        }
        if ( !useGamepad )
        {
            return;
        }
        if ( focusObject == null )
        {
            return;
        }
        if ( !focusObject.activeSelf )
        {
            // An inactive target is only activated here and focus does not move in this call, so a
            // later HoverFocusTo is needed to hover it.
            focusObject.SetActive( true );
            return;
        }
        
        
        
        AutoSpriteControlBase unfocusedControl = activeControl;
        
        AutoSpriteControlBase newControl = focusObject.GetComponent<AutoSpriteControlBase>();
        
        // A scroll list is not a control itself: focus goes to its last hovered item, or to item 0
        // when it has none yet.
        if ( newControl == null )
        {
            UIScrollList sl = focusObject.GetComponent<UIScrollList>();
        	if ( sl != null )
        	{
        	    UIGamepadInfo slInfo = GetUIGamepadInfo( focusObject );
        	    IUIListObject item = sl.GetItem( 0 );
        	    
        	    if ( slInfo.lastHoveredListButton != null )
        	    {
        	        newControl = slInfo.lastHoveredListButton;
        	        newControl.gameObject.SetActive( true );
        	    }
        	    else
        	    if ( item is AutoSpriteControlBase )
        	    {
        	        newControl = (AutoSpriteControlBase)item;
        	        newControl.gameObject.SetActive( true );
        	    }
        	    else
        	    {
        	        Debug.Log( "Unsupported List content hit in UIGamepadManager" );
        	        return;
        	    }
        	}
        }
        // Reached when the object has neither a control nor a scroll list.
        if ( newControl == null )
        {
            Debug.LogError( "UIGamepadManager unsupported UIGamepadManager control hit" );
            return;
        }
        
        
        ptr.Reset( 0 );
        
        ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE;
        
        newControl.OnInput( ptr );
        
        // PostProcess
        activeControl = newControl;
        // Refreshed on every focus change so later stick moves navigate from this control's
        // compass; when it is null, MoveGamepadPointer first calls FindAndHoverToAnActiveControl.
        activeCompass = activeControl.gameObject.GetComponent<UIGamepadCompass>();
        
        
        if ( activeControl is IUIListObject )
        {
        	IUIListObject focusedItem = (IUIListObject)activeControl;
        	// List items are navigated through their compass's parentCompass, whose scrollList
        	// holds them.
        	UIScrollList sl = activeCompass.parentCompass.scrollList;
        	if ( sl == null )
        	{
        	    Debug.LogError( "scrollList null" );
        	}
        	else
        	{
        	    // Scrolls the focused item into view, easing over listEaseTime, and records the
        	    // item so that coming back to the list resumes there.
        	    sl.ScrollToItem( focusedItem, listEaseTime, listEaseType );
        	    
        	    
        	    UIGamepadInfo info = GetUIGamepadInfo( sl.gameObject );
        	    info.lastHoveredListButton = (UIListButton)activeControl;
        	}
        }
        // No MOVE_OFF is sent when focus lands on the same control again.
        if ( unfocusedControl != null && unfocusedControl != newControl )
        {
            RemoveHoverFrom( unfocusedControl );
        }
    }
    
    
    
    // simulates tapping this IUIObject
    private void SendTAP( IUIObject uiobject )
    {
        ptr.Reset( 0 );
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        uiobject.OnInput( ptr );
    }
    
    private IEnumerator SendTAP_WithFakedDelay( float invokeDelay, UIButton button )
    {
        // The click sound plays before the delay, so the feedback comes at once.
        if ( button.soundOnClick != null )
        {
            button.soundOnClick.PlayOneShot(button.soundOnClick.clip);
        }
        
        // Both this manager's polling and UIManager input are blocked for the delay, so no other
        // input reaches the controls meanwhile.
        skipInputPolling = true;
        uiManager.blockInput = true;
        // Shows the button as pressed during the wait.
        button.SetControlState( UIButton.CONTROL_STATE.ACTIVE );
        yield return new WaitForSeconds( invokeDelay );
        AudioSource clickSound_saved = button.soundOnClick;
        // The sound is cleared around the TAP and then restored, so the button is not given its
        // click sound a second time.
        button.soundOnClick = null;
        SendTAP( button );
        button.soundOnClick = clickSound_saved;
        skipInputPolling = false;
        uiManager.blockInput = false;
    }
    
    // simulates tapping this AutoSpriteControlBase
    private void HandleTap( AutoSpriteControlBase control )
    {
        if ( control == null )
        {
            return;
        }
        // Repeating buttons get PRESS instead of TAP so they keep firing until ReleaseButton on
        // Fire1 or hotkey up.
        if ( control is UIButton )
        {
            UIButton button = (UIButton)control;
            if ( button.repeat )
            {
                ptr.Reset( 0 );
                ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
                button.OnInput( ptr );
            }
            else
            {
                // A non-repeating button gets the delayed TAP from the coroutine.
                StartCoroutine( SendTAP_WithFakedDelay( invokeDelayOnTap, (UIButton)control ) );
            }
        }
        else
        {
            SendTAP( control );
            // After the TAP, a control that still has focus gets MOVE again so it is hovered once
            // more.
            if ( control == activeControl )
            {
                ptr.Reset( 0 );
                ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE;
                control.OnInput( ptr );
            }
        }
    }
    
    // simulates releasing this UIButton
    private void ReleaseButton( UIButton button )
    {
        ptr.Reset( 0 );
        ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
        button.OnInput( ptr );
        // A button that still has focus is put back to OVER instead of its released state.
        if ( button == activeControl )
        {
            button.SetControlState( UIButton.CONTROL_STATE.OVER );
        }
    }
    
    
    
    
    
    
    private GameObject GetNextGameObject( UIGamepadCompass compass, GAMEPAD_DIRECTION dir )
    {
    	// With no compass or no active control there is no next object; HoverFocusTo(null) then
    	// returns at once and focus stays where it is.
    	if ( compass == null )
    	{
    	    return null;
    	}

        GameObject result = null;
    	if ( activeControl != null )
    	{
            if ( compass != null )
            {
                result = compass.GetNext( dir );
            }
            else
            {
                Debug.LogError( "Trying to gamepad navigate away from object that doesn't have a UIGamepadCompass" );
            }
    	}
        return result;
    }
    
    
    
    
    
    /// <summary>
    /// Picks a focus target in this order: the active control, the active compass, the first
    /// hovered object, the first compass found that is not on a list button, and then any compass.
    /// </summary>
    private void FindAndHoverToAnActiveControl()
    {
		if ( activeControl != null )
		{
		    HoverFocusTo( activeControl.gameObject );
		    return;
		}
		
		if ( activeCompass != null )
		{
		    HoverFocusTo( activeCompass.gameObject );
		    return;
		}
		
		if ( firstHoverObject != null )
		{
		    HoverFocusTo( firstHoverObject );
		    return;
		}
		
		UIGamepadCompass[] compasses = (UIGamepadCompass[])FindObjectsOfType( typeof( UIGamepadCompass ) );
        for ( int i = 0; i < compasses.Length; i++ )
        {
            UIGamepadCompass compass = compasses[i];
            // Compasses on list buttons are passed over here, since list items are reached through
            // their scroll list.
            UIListButton listButton = compass.gameObject.GetComponent<UIListButton>();
            if ( listButton == null )
            {
                HoverFocusTo( compass.gameObject );
                return;
            }
        }
        
        activeCompass = FindObjectOfType( typeof( UIGamepadCompass ) ) as UIGamepadCompass;
		HoverFocusTo( activeCompass.gameObject );
    }
    
    
    
    private void MoveGamepadPointer( GAMEPAD_DIRECTION gdir )
    {
        // With no active compass, a target is focused first, and the move then goes from that
        // target's compass in the same call.
        if ( activeCompass == null )
        {
            FindAndHoverToAnActiveControl();
        }
        
        HoverFocusTo( GetNextGameObject( activeCompass, gdir ) );
    }
    
    
    
    
    
    
    
    private void MoveVertical( int dir )
    {
        // A positive dir comes from the stick pushed to negative values, and moves DOWN.
        GAMEPAD_DIRECTION gdir = ( dir > 0 ) ? GAMEPAD_DIRECTION.DOWN : GAMEPAD_DIRECTION.UP; // down : up
        MoveGamepadPointer( gdir );
    }
    
    private void MoveHorizontal( int dir )
    {
        // A positive dir comes from a negative horizontal axis and moves LEFT; a positive axis
        // moves RIGHT.
        GAMEPAD_DIRECTION gdir = ( dir > 0 ) ? GAMEPAD_DIRECTION.LEFT : GAMEPAD_DIRECTION.RIGHT; // left : right
        MoveGamepadPointer( gdir );
    }
    
    /// <summary>
    /// Per-axis repeat state: the current repeat interval, last frame's filtered value, the held
    /// direction as -1 or 1, and the time held since the last move.
    /// </summary>
    private float scrollTimeThresholdVertical;
    private float prevStickVertical = 0.0f;
    private int stickVerticalDir = 0;
    private float stickVerticalCounter;
    
    private float scrollTimeThresholdHorizontal;
    private float prevStickHorizontal = 0.0f;
    private int stickHorizontalDir = 0;
    private float stickHorizontalCounter;
    
    
    
    
    private void CheckActiveInputMethod()
    {
        if ( useGamepad )
        {
            // Any mouse button press or touch hands control back to the pointer.
            if ( Input.GetMouseButtonDown( 0 ) || Input.GetMouseButtonDown( 1 ) || Input.GetMouseButtonDown( 2 ) )
            {
                useGamepad = false;
            }
        
            if ( Input.touchCount > 0 )
                useGamepad = false;
        }
        else
        if ( useGamepadIfAvailable )
        {
            // Any nonzero axis reading switches to gamepad mode; the 0.65 deadzone of
            // PollGamepadStick is not applied here.
            if ( Input.GetAxis( "Horizontal" ) != 0 || Input.GetAxis( "Vertical" ) != 0 )
            {
                // If nothing is focused yet, the first hovered object's control becomes active so
                // Fire1 has a target.
                if ( activeControl == null && firstHoverObject != null )
                {
            		activeControl = firstHoverObject.GetComponent<AutoSpriteControlBase>();
			    }
                useGamepad = true;
            }
        }
    }
    
    private void Update()
    {
        // All polling is skipped while a delayed tap is pending.
        if ( skipInputPolling )
        {
            return;
        }
        
        CheckActiveInputMethod();
        
	    if ( useGamepad )
	    {
            PollGamepadStick();
            
            // Hotkeys act on their own control, whichever control has focus.
            for ( int i = 0; i < hotkeys.Count; i++ )
            {
                if ( Input.GetButtonDown( hotkeys[i].trigger ) )
                {
                    HandleTap( hotkeys[i].control );
                }
                else
                if ( Input.GetButtonUp( hotkeys[i].trigger ) && hotkeys[i].control is UIButton && ((UIButton)hotkeys[i].control).repeat )
                {
                    // A release is sent only to repeating buttons, since only they were given
                    // PRESS.
                    ReleaseButton( (UIButton)hotkeys[i].control );
                }
            }


            if ( Input.GetButtonDown( "Fire1" ) )
            {
                // activeControl may be null, in which case HandleTap does nothing.
                pressedControl = activeControl;
                HandleTap( activeControl );
            }
            else
            if ( Input.GetButtonUp( "Fire1" ) )
            {
                // The release goes to the control that Fire1 pressed, even if focus moved since.
                if ( pressedControl is UIButton )
                {
                    ReleaseButton( (UIButton)pressedControl );
                }
            }
	    }
    }
    
    void PollGamepadStick()
    {
        float axisValue = Input.GetAxisRaw( "Vertical" );
        // Example: 0.5 becomes 0 and resets the repeat timing, while 0.7 counts as pushed.
        if ( axisValue < deadzone && axisValue > -deadzone )
        {
            axisValue = 0;
        }
        if ( axisValue != 0 )
        {
            // If the stick was centred last frame, this is a fresh push: move once right away and
            // restart the timing.
            if ( prevStickVertical == 0.0f )
            {
                scrollTimeThresholdVertical = scrollTimeThreshold;
                // Pushing up gives a positive axis and dir -1, which MoveVertical turns into UP.
                stickVerticalDir = ( axisValue > 0.0f ) ? -1 : 1;
                MoveVertical( stickVerticalDir );
                stickVerticalCounter = 0;
            }
            else
            {
            
                int currentDir = ( axisValue > 0.0f ) ? -1 : 1;
                if ( currentDir == stickVerticalDir )
                {
                    stickVerticalCounter += Time.deltaTime;
                    // While the stick is held, repeats speed up: with the 0.5 default the waits
                    // run 0.5, 0.49, 0.48 and so on down to 0.03 seconds. The loop catches up with
                    // several moves after a long frame.
                    while ( stickVerticalCounter > scrollTimeThresholdVertical )
                    {
                        MoveVertical( stickVerticalDir );
                        stickVerticalCounter -= scrollTimeThresholdVertical;
                        scrollTimeThresholdVertical -= 0.01f;
                        if ( scrollTimeThresholdVertical < 0.03f )
                        {
                            scrollTimeThresholdVertical = 0.03f;
                        }
                    }
                }
                else // change Direction
                {
                    // Reversing direction resets the speed-up and moves once at once the new way.
                    scrollTimeThresholdVertical = scrollTimeThreshold;
                    stickVerticalCounter = 0.0f;
                    stickVerticalDir = currentDir;
                    MoveVertical( stickVerticalDir );
                }
            }
        }
        else
        {
            // A centred stick resets the repeat interval and the timer.
            scrollTimeThresholdVertical = scrollTimeThreshold;
            stickVerticalCounter = 0.0f;
        }
        // Stored after deadzone filtering, so a small push counts as centred for next frame's
        // fresh-push check.
        prevStickVertical = axisValue;
        
        //-----------
        float axisValueHorizontal = Input.GetAxisRaw( "Horizontal" );
        if ( axisValueHorizontal < deadzone && axisValueHorizontal > -deadzone )
        {
            axisValueHorizontal = 0;
        }
        // The horizontal axis follows the same deadzone, fresh-push and speed-up rules as the
        // vertical one above.
        if ( axisValueHorizontal != 0 )
        {
            if ( prevStickHorizontal == 0.0f )
            {
                scrollTimeThresholdHorizontal = scrollTimeThreshold;
                // A positive horizontal push gives dir -1, which MoveHorizontal turns into RIGHT.
                stickHorizontalDir = ( axisValueHorizontal > 0.0f ) ? -1 : 1;
                MoveHorizontal( stickHorizontalDir );
                stickHorizontalCounter = 0;
            }
            else
            {
            
                int currentDir = ( axisValueHorizontal > 0.0f ) ? -1 : 1;
                if ( currentDir == stickHorizontalDir )
                {
                    stickHorizontalCounter += Time.deltaTime;
                    while ( stickHorizontalCounter > scrollTimeThresholdHorizontal )
                    {
                        MoveHorizontal( stickHorizontalDir );
                        stickHorizontalCounter -= scrollTimeThresholdHorizontal;
                        scrollTimeThresholdHorizontal -= 0.01f;
                        if ( scrollTimeThresholdHorizontal < 0.03f )
                        {
                            scrollTimeThresholdHorizontal = 0.03f;
                        }
                    }
                }
                else // change Direction
                {
                    scrollTimeThresholdHorizontal = scrollTimeThreshold;
                    stickHorizontalCounter = 0.0f;
                    stickHorizontalDir = currentDir;
                    MoveHorizontal( stickHorizontalDir );
                }
            }
        }
        else
        {
            scrollTimeThresholdHorizontal = scrollTimeThreshold;
            stickHorizontalCounter = 0.0f;
        }
        prevStickHorizontal = axisValueHorizontal;
        
        
        
        
    }
}
