/*
 * Raises OnEnterHiddenPlace(true) when the player enters and false when the player leaves;
 * _isActive keeps each state from repeating, and an exit during game over is ignored.
 */
using UnityEngine;

public class HiddenPlaceTrigger : MonoBehaviour 
{
	public static event System.Action<bool> OnEnterHiddenPlace;

    private bool _isActive;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player") && !_isActive)
		{
			_isActive = true;

            if(OnEnterHiddenPlace != null)
			{
				OnEnterHiddenPlace(true);
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag("Player") && _isActive && !UnitySingleton<GameManager>.Instance.isGameOver)
		{
			_isActive = false;

            if(OnEnterHiddenPlace != null)
			{
				OnEnterHiddenPlace(false);
			}
		}
	}
}
