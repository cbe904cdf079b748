using UnityEngine;

/// <summary>
/// Swaps between two pairs of arrows: control arrows drive movement, configure arrows are dragged
/// to reposition both arrows' shared parent; only one pair is active at a time.
/// </summary>
public class MovementButtons : MonoBehaviour {
    public Transform leftArrow, rightArrow, leftArrowConfigure, rightArrowConfigure;

    private Transform _leftArrowControlTransform,
        _rightArrowControlTransform,
        _leftArrowConfigureTransform,
        _rightArrowConfigureTransform;

    private UIButton _leftArrowControlButton,
        _leftArrowConfigureButton,
        _rightArrowControlButton,
        _rightArrowConfigureButton;

    private Color _controlColorActive = new Color( 1f, 1f, 1f, 1f );
    private Color _controlColorInActive = new Color( 1f, 1f, 1f, 0.5f );
    private Color _configureColorActive = new Color( 1f, 0f, 0f, 1f );
    private Color _configureColorInActive = new Color( 1f, 0f, 0f, 0.5f );

    private Collider[] _colliders;
    private Transform _activeCollider;
    private int _buttonLayerMask;
    private Vector3 _firstTouchPoint, _buttonsFirstPosition;

    private void Awake() {
        // Set up layer mask so Physics.OverlapSphere only detects objects on the "ControlButtons" layer.
        _buttonLayerMask = 1 << LayerMask.NameToLayer( "ControlButtons" );
    }

    private void OnEnable() {
        ConfigureButtonsControl.OnEnterConfigureButtons += EnterEditMode;
        ConfirmButtonControl.OnExitConfigureButtons += ExitEditMode;

        // The main menu has a different way that it enables/disables configure buttons mode.
        if ( Application.loadedLevelName == "MainMenu" ) {
            GuiManagerMainMenu.OnCallConfigureControls += EnterEditMode;
        }

        GuiManager.OnPressedBackButton += ExitEditMode;
    }

    private void OnDisable() {
        // Remove the event listeners.
        ConfigureButtonsControl.OnEnterConfigureButtons -= EnterEditMode;
        ConfirmButtonControl.OnExitConfigureButtons -= ExitEditMode;

        if ( Application.loadedLevelName == "MainMenu" ) {
            GuiManagerMainMenu.OnCallConfigureControls -= EnterEditMode;
        }

        GuiManager.OnPressedBackButton -= ExitEditMode;
    }

    /// <summary>
    /// Looks up the EZ GUI components here rather than in Awake; all four arrow references must be
    /// assigned or this throws.
    /// </summary>
    private void Start() {
        var tempLeftArrow = leftArrow.gameObject.GetComponent( typeof( IUIObject ) ) as IUIObject;
        var tempRightArrow = rightArrow.gameObject.GetComponent( typeof( IUIObject ) ) as IUIObject;
        var tempLeftArrowConfigure = leftArrowConfigure.gameObject.GetComponent( typeof( IUIObject ) ) as IUIObject;
        var tempRightArrowConfigure = rightArrowConfigure.gameObject.GetComponent( typeof( IUIObject ) ) as IUIObject;

        _leftArrowControlButton = leftArrow.GetComponent<UIButton>();
        _leftArrowConfigureButton = leftArrowConfigure.GetComponent<UIButton>();
        _rightArrowControlButton = rightArrow.GetComponent<UIButton>();
        _rightArrowConfigureButton = rightArrowConfigure.GetComponent<UIButton>();

        _leftArrowControlTransform = tempLeftArrow.transform;
        _rightArrowControlTransform = tempRightArrow.transform;
        _leftArrowConfigureTransform = _leftArrowConfigureButton.transform;
        _rightArrowConfigureTransform = _rightArrowConfigureButton.transform;

        // Start with only configure arrows deactivated so they don't mess with the move controls.
        // We do this because EZGUI objects don't work if the object is always.SetActive( false ).
        leftArrowConfigure.gameObject.SetActive( false );
        rightArrowConfigure.gameObject.SetActive( false );

        tempLeftArrow.AddInputDelegate( ControlDelegate );
        tempRightArrow.AddInputDelegate( ControlDelegate );
        tempLeftArrowConfigure.AddInputDelegate( ConfigureDelegate );
        tempRightArrowConfigure.AddInputDelegate( ConfigureDelegate );
    }

    private void ControlDelegate( ref POINTER_INFO ptr ) {
        // Check which button was pressed, assign it, plus other effects.
        FindNearestTransform( ptr.hitInfo.point );

        // If press, held without change, or drag.
        if ( ptr.evt ==  POINTER_INFO.INPUT_EVENT.PRESS || 
            ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE || 
            ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {
            // Flag that a move control button is being pressed.
            UnitySingleton<InputManager>.Instance.controlButtonPressed = true;

            // Get sprite control button color and specify control button color change here.
            if ( _activeCollider == _leftArrowControlTransform ) {
                _leftArrowControlButton.Color = _controlColorActive;
                _rightArrowControlButton.Color = _controlColorInActive;
                UnitySingleton<InputManager>.Instance.leftButtonDown = true;
                UnitySingleton<InputManager>.Instance.rightButtonDown = false;
            } else if ( _activeCollider == _rightArrowControlTransform ) {
                _leftArrowControlButton.Color = _controlColorInActive;
                _rightArrowControlButton.Color = _controlColorActive;
                UnitySingleton<InputManager>.Instance.leftButtonDown = false;
                UnitySingleton<InputManager>.Instance.rightButtonDown = true;
            } else if ( _activeCollider == null ) {
                // Likely dragged off of button; player might have stopped pressing button, so stop movement.
                _leftArrowControlButton.Color = _controlColorInActive;
                _rightArrowControlButton.Color = _controlColorInActive;
                UnitySingleton<InputManager>.Instance.leftButtonDown = false;
                UnitySingleton<InputManager>.Instance.rightButtonDown = false;
            }
        } else if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
                   ptr.evt ==  POINTER_INFO.INPUT_EVENT.RELEASE || 
                   ptr.evt ==  POINTER_INFO.INPUT_EVENT.RELEASE_OFF || 
                   ptr.evt ==  POINTER_INFO.INPUT_EVENT.MOVE ||
                   ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF ) {
            // Disable movement of character.
            UnitySingleton<InputManager>.Instance.controlButtonPressed = false;
            _leftArrowControlButton.Color = _controlColorInActive;
            _rightArrowControlButton.Color = _controlColorInActive;
            UnitySingleton<InputManager>.Instance.leftButtonDown = false;
            UnitySingleton<InputManager>.Instance.rightButtonDown = false;
        }

        // Prevent weirdness if player presses button, somehow ends in a possition without a collider, and won't drag, etc.
        _activeCollider = null;
    }

    private void ConfigureDelegate( ref POINTER_INFO ptr ) {
        // Check which button was pressed when the drag starts, so passing near another one doesn't switch it.
        if ( _firstTouchPoint == Vector3.zero ) FindNearestTransform( ptr.hitInfo.point );

        #region Press, Move, or other button event
        // If press, held without change, or drag.
        if ( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || 
            ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE || 
            ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {

            var newTouchPoint = ptr.hitInfo.point;

            // First mouse down position of touch in world coordinates.
            if ( _firstTouchPoint == Vector3.zero && _activeCollider != null ) {
                _firstTouchPoint = newTouchPoint;

                // First position of buttons in world coordinates.
                _buttonsFirstPosition = _activeCollider.parent.transform.position;
            }

            // How far has the mouse moved since its first click?
            var deltaPosition = newTouchPoint - _firstTouchPoint;

            if ( _activeCollider != null ) {
                // Moves the parent, so both arrows shift together; x and y snap to quarter units,
                // e.g. 1.37 becomes round(5.48)/4 = 1.25.
                _activeCollider.parent.transform.position =
                    new Vector3( Mathf.Round( ( _buttonsFirstPosition.x + deltaPosition.x ) * 4f ) / 4f, // Increases grid snap.
                                 Mathf.Round( ( _buttonsFirstPosition.y + deltaPosition.y ) * 4f ) / 4f, // Increases grid snap.
                                 _buttonsFirstPosition.z + deltaPosition.z );                            // Weirdness if used, we use orthographic cam.
            }

            // Get sprite control button color and specify control button color change here.
            if ( _activeCollider == _leftArrowConfigureTransform ) {
                _leftArrowConfigureButton.Color = _configureColorActive;
                _rightArrowConfigureButton.Color = _configureColorInActive;
            } else if ( _activeCollider == _rightArrowConfigureTransform ) {
                _leftArrowConfigureButton.Color = _configureColorInActive;
                _rightArrowConfigureButton.Color = _configureColorActive;
            }
        } 
        #endregion Press, Move, or other button event
        else {
            // Prevent weirdness if player presses button, somehow ends in a possition without a collider, and won't drag, etc.
            _firstTouchPoint = Vector3.zero;
            _activeCollider = null;

            // Reset configure button colors on release.
            _leftArrowConfigureButton.Color = _configureColorInActive;
            _rightArrowConfigureButton.Color = _configureColorInActive;
        }
    }

    /// <summary>
    /// Picks the ControlButtons collider whose centre is closest to the hit point within a radius
    /// of 1; leaves null when nothing overlaps.
    /// </summary>
    private void FindNearestTransform( Vector3 hitPoint ) {
        // OverlapSphere happens at the front of the collider.
        _colliders = Physics.OverlapSphere( hitPoint, 1f, _buttonLayerMask );

        var nearestDistance = float.PositiveInfinity;
        if ( _colliders.Length > 0 ) {
            foreach ( var nearbyCollider in _colliders ) {
                var colliderPosition = nearbyCollider.transform.position;
                float sqrDistance = ( colliderPosition - hitPoint ).sqrMagnitude;

                // Compares squared distances, which keeps the same ordering as real distances
                // without a square root.
                if ( sqrDistance < nearestDistance ) {
                    _activeCollider = nearbyCollider.transform;
                    nearestDistance = sqrDistance;
                }
            }
        } else {
            _activeCollider = null;
        }

        // Weirdness if we don't deassign _colliders.
        _colliders = null;
    }

    /// <summary>
    /// Control and configure arrows are swapped as pairs so the movement input and the drag input
    /// never receive the same touch.
    /// </summary>
    private void EnterEditMode() {
        // Deactivate control buttons.
        leftArrow.gameObject.SetActive( false );
        rightArrow.gameObject.SetActive( false );

        // Activate configure buttons.
        leftArrowConfigure.gameObject.SetActive( true );
        rightArrowConfigure.gameObject.SetActive( true );
    }

    private void ExitEditMode() {
        // Activate control buttons.
        leftArrow.gameObject.SetActive( true );
        rightArrow.gameObject.SetActive( true );

        // Deactivate configure buttons.
        leftArrowConfigure.gameObject.SetActive( false );
        rightArrowConfigure.gameObject.SetActive( false );
    }
}
