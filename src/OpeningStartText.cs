/*
 * Start prompt label that shows the touch text by default. It switches to the controller text when
 * CheckForControllers reports a joystick connected, and back again on disconnect.
 */
using UnityEngine;

public class OpeningStartText : MonoBehaviour
{
	private SpriteText _spriteText;

	private string _touchBasedText = "TAP TO START";

	private string _controllerBasedText = "PRESS ''X'' TO START";

	private void Awake()
	{
		this._spriteText = base.GetComponent<SpriteText>();
		// Set in Awake so the touch prompt shows until the first connection event arrives.
		this._spriteText.Text = this._touchBasedText;
	}

	private void OnEnable()
	{
		CheckForControllers.OnConnectedJoystick += this.JoystickConnected;
	}

	private void OnDisable()
	{
		CheckForControllers.OnConnectedJoystick -= this.JoystickConnected;
	}

	private void JoystickConnected(bool connected)
	{
		if (connected)
		{
			this._spriteText.Text = this._controllerBasedText;
		}
		else
		{
			this._spriteText.Text = this._touchBasedText;
		}
	}
}
