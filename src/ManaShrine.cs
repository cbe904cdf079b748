/*
 * While activated, spawns a mana pickup when the player's mana count is zero. It checks once a
 * second and respawns only after the previous pickup has been collected.
 */
using UnityEngine;
using System.Collections;

public class ManaShrine : MonoBehaviour 
{
	public GameObject mana;

	private bool _isActiveNow, _hasCreatedFirstTime;
	private CollectMana _collectMana;
	private float _checkDuration = 1f;
	
	IEnumerator DropMana()
	{
		while(_isActiveNow)
		{
			yield return new WaitForSeconds(_checkDuration);
			if(UnitySingleton<GameManager>.Instance.manaCount == 0)
			{
				// Before the first spawn, there is no pickup to check, so the creation flag stands
				// in for it.
				if(!_hasCreatedFirstTime || _collectMana.hasCollected)
				{
					if(!_hasCreatedFirstTime)
					{
						_hasCreatedFirstTime = true;
					}
					
					InstantiateMana();
				}
			}
		}
	}
	
	void InstantiateMana()
	{
		GameObject go = Instantiate(mana, transform.position, Quaternion.identity) as GameObject;
		_collectMana = go.GetComponent<CollectMana>();
	}
	
	void MsgActivate(bool activate)
	{
		if(activate)
		{
			_isActiveNow = true;
			// The first activation spawns at once instead of waiting for the first one-second
			// check.
			if(UnitySingleton<GameManager>.Instance.manaCount == 0 && !_hasCreatedFirstTime)
			{
				InstantiateMana();
				_hasCreatedFirstTime = true;
			}
			
			StartCoroutine("DropMana");
		}
		else
		{
			_isActiveNow = false;
			StopCoroutine("DropMana");
		}
	}
}
