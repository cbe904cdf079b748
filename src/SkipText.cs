/*
 * Shows the touch-based skip label by default and the controller label while a joystick is
 * reported connected. Changes arrive only while the object is enabled.
 */
using UnityEngine;

public class SkipText : MonoBehaviour 
{
	private SpriteText		_spriteText;
	
	private string 			_touchBasedText = "Skip";
	private string 			_controllerBasedText = "Press ''Y'' To Skip";
	
	void Awake()
	{
		_spriteText = GetComponent<SpriteText>();
		
		_spriteText.Text = _touchBasedText;
	}
	
	void OnEnable()
	{
		CheckForControllers.OnConnectedJoystick 	+= JoystickConnected;
	}
	
	void OnDisable()
	{
		CheckForControllers.OnConnectedJoystick 	-= JoystickConnected;
	}
	
	void JoystickConnected( bool connected )
	{
		if( connected )
		{
			_spriteText.Text = _controllerBasedText;
		}
		else
		{
			_spriteText.Text = _touchBasedText;
		}
	}
}
