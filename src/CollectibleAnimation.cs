using UnityEngine;

// The script is a lazy script management that reduce editing. This animation will be only play when the collectible item is visible by the camera
// Notice : I want to retrieve the item list for each collectibles only when it is visible by the camera.
public class CollectibleAnimation : MonoBehaviour 
{	
	private SpriteAnimator _spriteAnimator;
	private bool _activated;
	private int _startFrame;

	void Awake()
	{
		_spriteAnimator = GetComponent<SpriteAnimator>();
		// A random start frame keeps nearby collectibles out of sync.
		_startFrame = Random.Range(0, _spriteAnimator.animations[0].frames.Length);
	}

	void MsgActivate(bool activate)
	{
		if(activate && !_activated)
		{
			_activated = true;
			_spriteAnimator.Play(_spriteAnimator.animations[0].name, true, _startFrame);
		}
		else if(!activate && _activated)
		{
			_activated = false;
			_spriteAnimator.Stop();
		}

	}
}
