using System.Collections;
using UnityEngine;

public class EnemyFlyTowardsPlayer : BasicFly {
	
	public float searchDistance = 15.0f;
	
	/// <summary>
	/// Once a second, Fly is stopped beyond searchDistance and started again inside it; at exactly
	/// searchDistance the state stays the same.
	/// </summary>
	private IEnumerator SearchPlayer()
	{
		while(true)
		{

			yield return new WaitForSeconds(1);
			float distance = Vector3.Distance(_transform.position, _target.position);
			if (distance > searchDistance && isActive){
				isActive = false;
				StopCoroutine("Fly");
				SendMessage("MsgActivateByDistance", false, SendMessageOptions.DontRequireReceiver);
			} else if (distance < searchDistance && !isActive){
				isActive = true;
				StartCoroutine("Fly");
				SendMessage("MsgActivateByDistance", true, SendMessageOptions.DontRequireReceiver);
			}
			
			yield return null;
		}
	}
	
	public override void MsgActivate(bool activate)
	{
		// SearchPlayer starts only here, and a running one is stopped first, so it runs once even if
		// the enemy is switched on again.
		if (activate && !isActive){
			isActive = activate;
			StartCoroutine("Fly");
			StopCoroutine("SearchPlayer");
			StartCoroutine("SearchPlayer");
			
		}
	}
}
