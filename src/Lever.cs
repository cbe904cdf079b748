using UnityEngine;
using System;

public class Lever : MonoBehaviour 
{	
	public static event Action<string> OnActivateLever;

	private string id;
	private SpriteAnimator _spriteAnimator;

	void Awake()
	{		
		_spriteAnimator = GetComponent<SpriteAnimator>();
		// The lever id is the GameObject name, which must equal leverName on ActivateByLever
		// targets.
		id = gameObject.name;
	}

	void GetHit()
	{
        if(OnActivateLever != null)
		{
			OnActivateLever(id);
		}

		// The animation replays on every hit, and each hit resends the event.
		_spriteAnimator.Play("LeverActive", false, 0);
	}

	// The lever has no health (the player can't destroy it)
	public virtual void MsgGetHitByPlayer(int attackStrength)
	{
		GetHit();
	}

	// The lever has no health (the spell can't destroy it)
	public virtual void MsgGetHitByPlayerSpell(int attackStrength)
	{
		GetHit();
	}
}
