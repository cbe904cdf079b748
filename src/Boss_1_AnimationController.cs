/*
 * Keeps the boss sprite's facing and looping clip in step with the boss script's phase, read each
 * frame; the boss script also calls the Play methods on its own transitions.
 */
using UnityEngine;

public class Boss_1_AnimationController : MonoBehaviour {

	private SpriteAnimator _spriteAnimator;
	private Boss_1 _boss_1_Script;
	
	private Transform _spriteRoot;
	
	private Transform _transform;
	
	private void Awake(){
		_spriteAnimator = GetComponent<SpriteAnimator> ();
		_boss_1_Script = GetComponent<Boss_1> ();
		_spriteRoot = transform.FindChild ("_Sprites");
		_transform = transform;
	}
	
	private void Update(){
		// Outside Phase2 and Idle the sprites face the player, turned 180 degrees about Y when the
		// player is to the left; in those two phases facing follows the last sweep direction.
		if (_boss_1_Script.phase != Boss_1.Phase.Phase2 && _boss_1_Script.phase != Boss_1.Phase.Idle) {
			if (_transform.position.x < UnitySingleton<GameManager>.Instance.player.position.x) {
				_spriteRoot.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
			else {
				_spriteRoot.localRotation = Quaternion.Euler(0f, 180f, 0f);
			}
		}
		
		
		else {
			if (_boss_1_Script.phase2_Direction == 1) {
				_spriteRoot.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
			else {
				_spriteRoot.localRotation = Quaternion.Euler(0f, 180f, 0f);
			}
		}
		
		// Re-plays the Phase1 clip whenever the animator reports it not playing during Phase1.
		if (_boss_1_Script.phase == Boss_1.Phase.Phase1 && !_spriteAnimator.IsPlaying("Phase1")) {
			PlayPhase1();		
		}
		
	}
	
	public void PlayStart() {
		_spriteAnimator.Play("Phase1", true, 0);
	}

	public void PlayPhase1() {
		_spriteAnimator.Play("Phase1", true, 0);
	}
	
	public void PlayPhase2() {
		_spriteAnimator.Play("Phase2", true, 0);
	}
	
	public void PlayRest() {
		_spriteAnimator.Play("Rest", true, 0);
	}
}
