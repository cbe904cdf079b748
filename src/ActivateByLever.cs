// Activate an object when the lever is active

using UnityEngine;

public class ActivateByLever : MonoBehaviour 
{
	public string leverName;
	private bool _isActive;

	void OnEnable()
	{
		Lever.OnActivateLever += ActivateLever;
	}
	
	void OnDisable()
	{
		Lever.OnActivateLever -= ActivateLever;
	}

	void ActivateLever(string targetLeverName)
	{
		// Only the first matching lever signal activates; later hits are ignored until the
		// backward curve ends.
		if(!_isActive && leverName == targetLeverName)
		{
			_isActive = true;
			this.SendMessage("MsgActivate", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	// This message is broadcasted by MoveByPath script when it is at the end of his backward curve (animation time = 1)
	// Send the desactivate message. It is an example to make a door open and close
	void MsgOnEndOfBackwardCurve()
	{
		this.SendMessage("MsgActivate", false, SendMessageOptions.DontRequireReceiver);
		// Clearing the flag after the message lets the same lever reopen the door.
		_isActive = false;
	}
}
