using UnityEngine;

// This script will trigger the end of the level when the player is collide it 
public class EndOfLevelTrigger : MonoBehaviour 
{	
	private bool _hasEnded;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(!_hasEnded && col.CompareTag("Player"))
		{
			_hasEnded = true;
			// _hasEnded makes sure a second contact never ends the level twice.
			UnitySingleton<GameManager>.Instance.EndOfLevel();
		}
	}
}
