/*
 * Plays the animator's first animation when the enemy is activated and stops it on deactivation.
 * While frozen, it pauses the current animation and resumes it by name afterward.
 */
using UnityEngine;

public class EnemyPlayAnimation : MonoBehaviour 
{
	public bool stopAnimationOnExit = true;
	
	SpriteAnimator _spriteAnimator;
	string _lastAnimationName;
	
	bool _activated;
	
	void Start()
	{
		_spriteAnimator = GetComponent<SpriteAnimator>();
	}
	
	void MsgActivate(bool activate)
	{
		if(activate && !_activated)
		{
			_activated = true;
			_spriteAnimator.Play(_spriteAnimator.animations[0].name);
		}
		else if(!activate && stopAnimationOnExit && _activated)
		{
			// Plain deactivation stops the animation only when stopAnimationOnExit is set. The
			// distance message below always stops it.
			_activated = false;
			_spriteAnimator.Stop();
		}
	}
	
	void MsgActivateByDistance(bool activate)
	{
		if(activate && !_activated)
		{
			_activated = true;
			_spriteAnimator.Play(_spriteAnimator.animations[0].name);
		}
		else if(!activate && _activated)
		{
			_activated = false;
			_spriteAnimator.Stop();
		}
	}
	
	void MsgFreeze(bool frozen)
	{
		if(frozen)
		{
			// The current clip name is stored so that unfreezing replays that same clip, not the
			// first one.
			_lastAnimationName  = _spriteAnimator.GetCurrentAnimationName();
			_spriteAnimator.Stop();
		}
		else
		{
			_spriteAnimator.Play(_lastAnimationName);
		}
	}
}
