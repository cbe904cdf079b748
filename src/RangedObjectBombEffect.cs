/*
 * Spawns a pooled bomb effect when the object reports its destruction, unless the game is over,
 * and raises a static event if the player overlaps a circle of effectsRadius around this position.
 */
using UnityEngine;

public class RangedObjectBombEffect : MonoBehaviour {
	
	public static event System.Action OnBombEffectThePlayer;

	public float effectsRadius; // Explosion range
	public LayerMask playerMask; // PlayerMask

	void MsgOnDestroyObject(){
		if( !UnitySingleton<GameManager>.Instance.isGameOver ) {
			UnitySingleton<PoolManager>.Instance.Instantiate("BomberBombFX", transform.position, Quaternion.identity );
			if( Physics2D.OverlapCircle(transform.position, effectsRadius, playerMask) && OnBombEffectThePlayer != null )
				OnBombEffectThePlayer();
		}
	}

}
