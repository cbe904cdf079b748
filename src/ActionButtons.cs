/*
 * Drives the on-screen jump, attack and spell buttons in two modes. In play, touches on them set
 * flags on the InputManager singleton and tint the pressed button; in edit mode they are swapped
 * for red copies that the player drags to new places. Both input handlers find the button for a
 * touch through FindNearestTransform, which writes the shared _activeCollider field that each
 * handler then reads and clears. Start must run before any touch or mode event, because it caches
 * the UIButton and transform references the handlers compare against. Static events from the menus
 * and unlock triggers switch modes and reveal locked buttons.
 */
using UnityEngine;

public class ActionButtons : MonoBehaviour {
	
	#region Global Variables
	/// <summary>
	/// Buttons used in play; Start caches their UIButton and IUIObject components.
	/// </summary>
	public Transform jumpButton;
	public Transform attackButton;
	public Transform spellAttackButton;
	
	/// <summary>
	/// Copies shown only in edit mode; dragging one moves its collider's parent, and that is how
	/// the button layout changes.
	/// </summary>
	public Transform jumpButtonConfigure;
	public Transform attackButtonConfigure;
	public Transform spellAttackConfigure;
	
	private Transform _jumpControlTransform;
	private Transform _attackControlTransform;
	private Transform _spellAttackControlTransform;
	
	private Transform _jumpConfigureTransform;
	private Transform _attackConfigureTransform;
	private Transform _spellaAttackConfigureTransform;
	
	private UIButton _jumpControlButton;
	private UIButton _jumpConfigureButton;
	private UIButton _attackControlButton;
	private UIButton _attackConfigureButton;
	private UIButton _spellAttackControlButton;
	private UIButton _spellAttackConfigureButton;
	
	/// <summary>
	/// Scratch result of the last overlap query, set back to null as soon as FindNearestTransform
	/// is done with it.
	/// </summary>
	private Collider[] _colliders;
	/// <summary>
	/// Button transform the current touch resolved to, or null; it is compared by reference against
	/// the cached control and configure transforms.
	/// </summary>
	private Transform _activeCollider;
	
	/// <summary>
	/// Bitmask with only the ControlButtons layer bit set, so overlap queries ignore every other
	/// collider.
	/// </summary>
	private int _buttonLayerMask;
	
	/// <summary>
	/// The pressed control button is fully opaque white and the others are half transparent.
	/// </summary>
	private Color _controlColorActive = new Color(1, 1, 1, 1);
	private Color _controlColorInActive = new Color(1, 1, 1, 0.5f);
	
	/// <summary>
	/// Configure copies use the same alpha scheme, in red.
	/// </summary>
	private Color _configureColorActive = new Color(1, 0, 0, 1);
	private Color _configureColorInActive = new Color(1, 0, 0, 0.5f);
	
	/// <summary>
	/// Vector3.zero here means no drag is in progress; the first drag event replaces it with the
	/// touch point.
	/// </summary>
	private Vector3 _firstTouchPoint;
	/// <summary>
	/// Position of the dragged button's parent when the drag began; each drag event adds the finger
	/// offset to it.
	/// </summary>
	private Vector3 _buttonsFirstPosition;

	/// <summary>
	/// Visibility of the attack and spell buttons, saved when edit mode is entered.
	/// </summary>
	private bool _attackButtonWasActive;
	private bool _spellAttackButtonWasActive;
	#endregion
	
	#region Unity events
	private void Awake() {
		// NameToLayer returns a layer index, and shifting 1 by it turns that index into a mask
		// bit; for example, layer 8 gives 256.
		_buttonLayerMask = 1 << LayerMask.NameToLayer("ControlButtons");
	}
	
	private void OnEnable() {
		// Edit mode can be entered from the in-level configure button or from the main menu, and
		// left through confirm or the back button; unsubscribing in OnDisable stops these static
		// events from calling a disabled component.
		ConfigureButtonsControl.OnEnterConfigureButtons += EnterEditMode;
		ConfirmButtonControl.OnExitConfigureButtons += ExitEditMode;
		SwordAttackActivator.OnActivateSwordAttack += EnableSwordAttackButton;
		SpellAttackActivator.OnActivateSpellAttack += EnableSpellAttackButton;

    GuiManagerMainMenu.OnCallConfigureControls += EnterEditMode;
    GuiManager.OnPressedBackButton += ExitEditMode;
	}
	
	private void OnDisable() {
		ConfigureButtonsControl.OnEnterConfigureButtons -= EnterEditMode;
		ConfirmButtonControl.OnExitConfigureButtons -= ExitEditMode;
		SwordAttackActivator.OnActivateSwordAttack -= EnableSwordAttackButton;
		SpellAttackActivator.OnActivateSpellAttack -= EnableSpellAttackButton;

    GuiManagerMainMenu.OnCallConfigureControls -= EnterEditMode;
    GuiManager.OnPressedBackButton -= ExitEditMode;
	}
	
	private void Start() {
		// IUIObject is fetched untyped and cast so the input delegates can be registered; UIButton
		// is fetched separately so its Color can be set.
		IUIObject jump_ctrl =(IUIObject)jumpButton.gameObject.GetComponent(typeof(IUIObject));
		IUIObject attack_ctrl = (IUIObject)attackButton.gameObject.GetComponent(typeof(IUIObject));
		IUIObject spellAttack_ctrl = (IUIObject)spellAttackButton.gameObject.GetComponent(typeof(IUIObject));
		
		IUIObject jump_cfg = (IUIObject)jumpButtonConfigure.gameObject.GetComponent(typeof(IUIObject));
		IUIObject attack_cfg = (IUIObject)attackButtonConfigure.gameObject.GetComponent(typeof(IUIObject));
		IUIObject spellAttack_cfg = (IUIObject)spellAttackConfigure.gameObject.GetComponent(typeof(IUIObject));
		
		_jumpControlButton = jumpButton.GetComponent<UIButton>();
		_jumpConfigureButton = jumpButtonConfigure.GetComponent<UIButton>();
		
		_attackControlButton = attackButton.GetComponent<UIButton>();
		_attackConfigureButton = attackButtonConfigure.GetComponent<UIButton>();
		
		_spellAttackControlButton = spellAttackButton.GetComponent<UIButton>();
		_spellAttackConfigureButton = spellAttackConfigure.GetComponent<UIButton>();
		
		// The handlers match _activeCollider, a collider's transform, against these by reference,
		// so each button's collider must sit on the same object as its components.
		_jumpControlTransform = jump_ctrl.transform;
		_attackControlTransform = attack_ctrl.transform;
		_spellAttackControlTransform = spellAttack_ctrl.transform;
		
		_jumpConfigureTransform = _jumpConfigureButton.transform;
		_attackConfigureTransform = _attackConfigureButton.transform;
		_spellaAttackConfigureTransform = _spellAttackConfigureButton.transform;
		
		// Configure copies start hidden; only EnterEditMode shows them.
		jumpButtonConfigure.gameObject.SetActive(false);
    attackButtonConfigure.gameObject.SetActive(false);
		spellAttackConfigure.gameObject.SetActive(false);
		
		// Delegates are registered before the main-menu return below, so the buttons still respond
		// there.
		jump_ctrl.AddInputDelegate(ControlDelegate);
    attack_ctrl.AddInputDelegate(ControlDelegate);
		spellAttack_ctrl.AddInputDelegate(ControlDelegate);
		
		jump_cfg.AddInputDelegate(ConfigureDelegate);
		attack_cfg.AddInputDelegate(ConfigureDelegate);
		spellAttack_cfg.AddInputDelegate(ConfigureDelegate);


    // esconde as funçoes discretamente de quem ainda nao as possui destravado
    if (Application.loadedLevelName == "MainMenu")
    {
      return;
    } 
    // esconde a botao do sword somente na primeira fase , na primeira vez que o jogador joga o game
    else if (!SaveData.GetBool("PlayedBefore_Level1", false) &&
        UnitySingleton<GameManager>.Instance.levelPrefixName == "World1" &&
        UnitySingleton<GameManager>.Instance.levelID == 1 )
    {
      // marca que jogador já jogou em mundo 1
      SaveData.SetBool("PlayedBefore_Level1", true, true);

      // This leaves the attack and spell buttons for EnableSwordAttackButton and
      // EnableSpellAttackButton to reveal; because the save flag is now set, later runs of this
      // level skip this branch.
      _attackControlButton.gameObject.SetActive(false);
      spellAttack_ctrl.gameObject.SetActive(false);
    }
	}
	#endregion
	
	#region Input Events
	/// <summary>
	/// Handles play-mode touches: the touched button is found by position rather than by which
	/// delegate fired, and on PRESS the matching InputManager flag is raised.
	/// </summary>
	private void ControlDelegate(ref POINTER_INFO ptr) {

		// Resolves _activeCollider from the hit point; the branches below read it and the last
		// line clears it, so each event resolves the button afresh.
		FindNearestTransform(ptr.hitInfo.point);

    if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
    {
      UnitySingleton<InputManager>.Instance.anyButtonHasPressed = true;

			// Only the pressed button's flag is set true; the other two flags are left as they
			// were.
			if(_activeCollider == _jumpControlTransform) {
				_jumpControlButton.Color = _controlColorActive;
				_attackControlButton.Color = _controlColorInActive;
				_spellAttackControlButton.Color = _controlColorInActive;

				UnitySingleton<InputManager>.Instance.jumpButtonDown = true;
				
			}else if(_activeCollider == _attackControlTransform) {
				_jumpControlButton.Color = _controlColorInActive;
				_attackControlButton.Color = _controlColorActive;
				_spellAttackControlButton.Color = _controlColorInActive;

				UnitySingleton<InputManager>.Instance.fireButtonDown = true;
				
			}else if(_activeCollider == _spellAttackControlTransform) {
				_jumpControlButton.Color = _controlColorInActive;
				_attackControlButton.Color = _controlColorInActive;
				_spellAttackControlButton.Color = _controlColorActive;

				UnitySingleton<InputManager>.Instance.spellAttackButton = true;
				
			}else {
				// A press that lands on none of the three control transforms dims all buttons and
				// clears all flags.
				_jumpControlButton.Color = _controlColorInActive;
				_attackControlButton.Color = _controlColorInActive;
				_spellAttackControlButton.Color = _controlColorInActive;
        UnitySingleton<InputManager>.Instance.jumpButtonDown = false;
				UnitySingleton<InputManager>.Instance.fireButtonDown	= false;
				UnitySingleton<InputManager>.Instance.spellAttackButton = false;
			}
    }
    else if (ptr.active)
    {

      // A later event that arrives while ptr.active is set clears the three flags, so a press
      // keeps its flag only until that next event, while anyButtonHasPressed stays true.
      UnitySingleton<InputManager>.Instance.jumpButtonDown = false;
      UnitySingleton<InputManager>.Instance.fireButtonDown = false;
      UnitySingleton<InputManager>.Instance.spellAttackButton = false;
    }
    else if ((ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) ||
             (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) ||
             (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) ||
             (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) ||
             (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF))
    {
      // Tap, release and move events end the press: anyButtonHasPressed drops and every button
      // returns to the inactive tint.
      UnitySingleton<InputManager>.Instance.anyButtonHasPressed = false;
      _jumpControlButton.Color = _controlColorInActive;
      _attackControlButton.Color = _controlColorInActive;
      _spellAttackControlButton.Color = _controlColorInActive;

			UnitySingleton<InputManager>.Instance.jumpButtonDown = false;
			UnitySingleton<InputManager>.Instance.fireButtonDown	= false;
			UnitySingleton<InputManager>.Instance.spellAttackButton = false;
    }
		_activeCollider = null;
	}
	
	/// <summary>
	/// Handles edit-mode drags: PRESS, NO_CHANGE and DRAG move the chosen button, and any other
	/// event ends the drag.
	/// </summary>
	private void ConfigureDelegate(ref POINTER_INFO ptr) {
		// The button is picked when the drag starts, so passing near another one doesn't switch it.
		if(_firstTouchPoint == Vector3.zero) FindNearestTransform(ptr.hitInfo.point);
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			Vector3 _currentPoint = ptr.hitInfo.point;
			
			if(_firstTouchPoint == Vector3.zero) {
				_firstTouchPoint = _currentPoint;
				_buttonsFirstPosition = _activeCollider.parent.transform.position;
			}
			// Offset of the finger from where the drag began, in world units.
			Vector3 _currentDistance = _currentPoint - _firstTouchPoint;
			
			if(_activeCollider != null)
				_activeCollider.parent.transform.position = 
					new Vector3(Mathf.Round((_buttonsFirstPosition.x + _currentDistance.x)*4)/4, 
					            Mathf.Round((_buttonsFirstPosition.y + _currentDistance.y)*4)/4, 
					            _buttonsFirstPosition.z + _currentDistance.z);
			
			// Tints the dragged copy solid red and the other two half-transparent red.
			if(_activeCollider == _jumpConfigureTransform) {
				_jumpConfigureButton.Color = _configureColorActive;
				_attackConfigureButton.Color = _configureColorInActive;
				_spellAttackConfigureButton.Color = _configureColorInActive;	
			}else if(_activeCollider == _attackConfigureTransform) {
				_jumpConfigureButton.Color = _configureColorInActive;
				_attackConfigureButton.Color = _configureColorActive;
				_spellAttackConfigureButton.Color = _configureColorInActive;	
			}else if(_activeCollider == _spellaAttackConfigureTransform) {
				_jumpConfigureButton.Color = _configureColorInActive;
				_attackConfigureButton.Color = _configureColorInActive;
				_spellAttackConfigureButton.Color = _configureColorActive;
			}
		}else {
			// Resetting the start point lets the next drag pick a button again.
			_firstTouchPoint = Vector3.zero;
			_jumpConfigureButton.Color = _configureColorInActive;
			_attackConfigureButton.Color = _configureColorInActive;
			_spellAttackConfigureButton.Color = _configureColorInActive;
			_activeCollider = null;
		}
	}
	#endregion
	
	#region specific calculations
	/// <summary>
	/// Finds the button nearest to hitPoint among button-layer colliders inside a 1-unit sphere and
	/// stores it in _activeCollider, or stores null when the sphere catches none.
	/// </summary>
	private void FindNearestTransform(Vector3 hitPoint) {
		_colliders = Physics.OverlapSphere(hitPoint, 1.0f, _buttonLayerMask);
		float minDist = float.PositiveInfinity;
		if(_colliders.Length > 0) {
			foreach(Collider hit in _colliders) {
				Vector3 p = hit.transform.position;
				// Squared distance orders the candidates the same way as distance without taking a
				// square root; it is measured to each collider's transform position, and the
				// strict < keeps the first of equally near candidates.
				float d = (p - hitPoint).sqrMagnitude;
				if(d < minDist) {
					_activeCollider = hit.transform;
					minDist = d;
				}
			}
		}else {
			_activeCollider = null;
		}
		_colliders = null;
	}
	#endregion
	
	private void EnterEditMode() {
		// Leaving edit mode shows only the buttons shown before it, so locked ones stay hidden.
		_attackButtonWasActive = attackButton.gameObject.activeSelf;
		_spellAttackButtonWasActive = spellAttackButton.gameObject.activeSelf;
		// Play buttons are hidden so that touches in edit mode reach only the configure copies.
		jumpButton.gameObject.SetActive(false);
    attackButton.gameObject.SetActive(false);
    spellAttackButton.gameObject.SetActive(false);
		
		jumpButtonConfigure.gameObject.SetActive(true);
    attackButtonConfigure.gameObject.SetActive(true);
		spellAttackConfigure.gameObject.SetActive(true);
	}
	
	private void ExitEditMode() {
		// Jump is always shown again; the other two return to the state EnterEditMode saved, or to
		// false if EnterEditMode has not run yet.
		jumpButton.gameObject.SetActive(true);
    attackButton.gameObject.SetActive(_attackButtonWasActive);
    spellAttackButton.gameObject.SetActive(_spellAttackButtonWasActive);
		
		jumpButtonConfigure.gameObject.SetActive(false);
    attackButtonConfigure.gameObject.SetActive(false);
		spellAttackConfigure.gameObject.SetActive(false);
	}
	
	private void EnableSwordAttackButton() {
		// Reveals the attack button once it is unlocked; a button that is already visible is left
		// alone.
		if(_attackControlButton.gameObject.activeSelf == false) _attackControlButton.gameObject.SetActive(true);
	}
	
	private void EnableSpellAttackButton() {
		// Same as above, for the spell button.
		if(_spellAttackControlButton.gameObject.activeSelf == false) _spellAttackControlButton.gameObject.SetActive(true);
	}
}
