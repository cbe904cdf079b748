/*
 * Combines Unity Input buttons and axes with public flags that on-screen controls can set, so each
 * query is true when either source is active. Touch input is tracked separately to detect a
 * downward swipe.
 */
using System;
using UnityEngine;

public class InputManager : UnitySingleton<InputManager>
{
	public static event Action<bool> OnConnectedJoystick;
	public string inputName{
		get{ return _inputName;}
	}
	public bool jumpButtonDown,fireButtonDown,spellAttackButton,leftButtonDown,rightButtonDown;
	public bool swipeDown;
	public bool anyButtonHasPressed,controlButtonPressed;
	Vector2 touchStartPosition;
	bool _swipeDetected=false;
	float _swipeDetectThreshold=50;
	string _inputName;
	void Awake(){
		ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
	}
	public bool JumpButtonDown()
	{
		if(jumpButtonDown){
			return true;
		}
		else
		{
			return GetButtonDown("Jump");
		}
	}
	public bool FireButtonDown()
	{
		if(fireButtonDown){
			return true;
		}
		else
		{
			return  GetButtonDown("Action");
		}
	}
	public bool SpellAttackButtonDown(){
		return ( spellAttackButton ||GetButtonDown("SpellAttack"));
	}
	public int GetHorzontalAxis()
	{
		int returnValue;
		// Right is checked before left: a positive axis or rightButtonDown returns 1 first, so
		// holding both directions gives 1.
		if(GetAxisRaw("Horizontal")>0 || rightButtonDown){
			returnValue=1;
		}else if(GetAxisRaw("Horizontal")<0 || leftButtonDown){
			returnValue=-1;
		}else{
			returnValue=0;
		}
		return returnValue;
	}
	public bool VerticalButtonDown(){
		// && binds tighter than ||, so this means a downward swipe, or down held together with a
		// jump press. TouchInputs is evaluated first on every call.
		return ( TouchInputs()	|| GetAxisRaw("Vertical")<0 && JumpButtonDown() ? true : false);
	}
	public bool GetButtonDown( string buttonName ){
		// Records the queried name, so inputName reports the last button or axis that was read.
		_inputName=buttonName;
		return Input.GetButtonDown(inputName);
	}
	public float GetAxisRaw( string axis ){
		_inputName=axis;
		return Input.GetAxisRaw(inputName);
	}
	public bool TouchInputs(){
		if(anyButtonHasPressed||controlButtonPressed){
			return false;
		}
		Touch touch=new Touch();
		if(Input.touchCount>0){
			touch=Input.GetTouch(0);
			switch(touch.phase){
			case TouchPhase.Began:
				swipeDown=false;
				_swipeDetected=false;
				touchStartPosition=touch.position;
				break;
			case TouchPhase.Moved:
				// Only the first touch is used. A drop of at least 50 pixels from the start point,
				// for example from 400 to 345, sets swipeDown once, and it stays true until the
				// touch ends or is canceled.
				if(touchStartPosition.y-touch.position.y>=_swipeDetectThreshold && !_swipeDetected){
					swipeDown=true;
					_swipeDetected=true;
				}
				break;
			case TouchPhase.Ended:case TouchPhase.Canceled:
				_swipeDetected=false;
				swipeDown=false;
				break;
			}
		}
		return swipeDown;
	}
}
