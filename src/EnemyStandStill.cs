/*
 * Keeps an enemy in place, optionally dropping it onto the ground below when it wakes. When
 * lookAtPlayer is set, it turns the enemy to face the player after a delay. Freezing is timed:
 * MsgFreezeEnemy broadcasts MsgFreeze true to the object's components, and UnFreezeEnemy
 * broadcasts MsgFreeze false once the duration has passed. A new freeze restarts the timer instead
 * of stacking.
 */
using System.Collections;
using UnityEngine;

public class EnemyStandStill : BasicAttributes {
	
	public bool lookAtPlayer;
	public bool snapToGround;
	
	public bool isFacingRight = true;
	
	public float directionSwitchDuration = 1.0f;
	
	private float _freezeDuration;
	
	private Transform _player;
	
	public override void Awake()
	{
		base.Awake();
		// The ray starts 0.1 below the collider's bottom and reaches 3 units down. The enemy's
		// bottom is then placed on the hit point. With no hit, the point is zero, so y becomes
		// halfSizeY.
		if (snapToGround){
			float groundPosition = Physics2D.Raycast(transform.position - Vector3.up*(halfSizeY+0.1f), -Vector2.up, 
				3, platformMask).point.y+halfSizeY;
			transform.position = new Vector3(transform.position.x, groundPosition, transform.position.z);
		}
		
		direction = isFacingRight ? 1 : -1;
		if(!isFacingRight)
		{
			FlipSprite();
		}
	}
	
	private void Start()
	{
		_player = GameManager.Instance.player;
	}
	
	private IEnumerator UnFreezeEnemy()
	{
		float t = 0;
		while(t < _freezeDuration)
		{
			t+=Time.deltaTime;
			yield return null;
		}
		SendMessage("MsgFreeze", false, SendMessageOptions.DontRequireReceiver);
	}
	
	private IEnumerator LookAtPlayer()
	{
		while(true)
		{

			// The delay comes before the turn, and the player's side is not checked again after
			// it, so the enemy turns even if the player has crossed back.
			if (_player.position.x > _transform.position.x && direction == -1)
			{
				if (directionSwitchDuration > 0){
					yield return new WaitForSeconds(directionSwitchDuration);
				}
				direction = 1;
				FlipSprite();
			} else if (_player.position.x < _transform.position.x && direction == 1){
				if (directionSwitchDuration > 0){
					yield return new WaitForSeconds(directionSwitchDuration);
				}
				direction = -1;
				FlipSprite();
			}
			
			yield return null;
		}
	}
	
	private void MsgActivate(bool activate)
	{
		isActive = activate;
		if (!lookAtPlayer){
			return;
		}
		
		if (activate){
			StartCoroutine("LookAtPlayer");	
		} else {
			StopCoroutine("LookAtPlayer");	
		}
	}
	
	private void MsgFreezeEnemy(float duration)
	{
		// Inactive enemies ignore freeze requests, so no MsgFreeze is sent to them.
		if (!isActive) {return;}
		_freezeDuration = duration;
		StopCoroutine("UnFreezeEnemy");
		StartCoroutine("UnFreezeEnemy");
		SendMessage("MsgFreeze", true, SendMessageOptions.DontRequireReceiver);
	}
}
