/*
 * Patrols an enemy back and forth on platforms, turning at ledges and walls. It uses a probe point
 * at the leading lower part of its body. Without gravity, it flips when no ground lies just below
 * the probe or a wall lies just ahead. With gravity, a wall ahead either triggers a jump onto the
 * step, when the space above it is open, or a flip. Activation messages start and stop the loop.
 */
using System.Collections;
using UnityEngine;

public class EnemyPatrolBasic : BasicMovement {

	/// <summary>
	/// The probe sits half a width ahead in the facing direction and three eighths of the full
	/// height below the center.
	/// </summary>
	public Vector3 rayPosition{
		get{
			return direction == 1 ? 
			transform.position + Vector3.right*halfSizeX-Vector3.up*halfSizeY*0.75f :
			transform.position + Vector3.left*halfSizeX-Vector3.up*halfSizeY*0.75f;
		}
	}

	public bool useJumpToStepUp;
	
	private Transform _stepCheckPoint;
	
	public override void Awake()
	{
		if (useJumpToStepUp){
			_stepCheckPoint = transform.FindChild("_StepCheckPoint");
		}
		
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
		SetHoriontalVelocity(speed * direction);
		
		if(snapToGround){
			// This runs after Awake, so _StepCheckPoint may already have been looked up even
			// though step-up jumps end up disabled.
			useJumpToStepUp = false;
		}
	}
	IEnumerator MoveEnemy()
	{
		while (true){
			Move();

			if (!useGravity){
				
				if (!Physics2D.Raycast(rayPosition, -Vector2.up, halfSizeY*0.25f+0.1f, platformMask) ||
					 Physics2D.Raycast(rayPosition,Vector2.right*direction,Time.deltaTime*2,platformMask)){
					Flip();	
				}
			
			} else {
				if (useGravity && Physics2D.Raycast(rayPosition,Vector2.right*direction,Time.deltaTime*2, platformMask)){
					// If the higher check point sees no platform within half a width plus 0.5, the
					// obstacle is low enough to jump onto with jumpSpeed; otherwise it counts as a
					// wall.
					if (useJumpToStepUp && 
						!Physics2D.Raycast(_stepCheckPoint.position, Vector2.right * direction, halfSizeX + 0.5f, platformMask)){
						SetVerticalVelocity(jumpSpeed);
					} else {
						Flip();
					}
				}
			}
			
			
			Debug.DrawRay(rayPosition, -Vector3.up*3, Color.red);
        	Debug.DrawRay(transform.position + Vector3.up*halfSizeY, Vector3.right * direction, Color.green);

			yield return null;
		}
	} 
	
	
	private void MsgActivate(bool activate)
	{
		isActive = activate;
		if (activate){
			StartCoroutine("MoveEnemy");	
		} else {
			StopCoroutine("MoveEnemy");	
		}
	}
}
