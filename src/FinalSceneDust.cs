/*
 * Turns off emission on the attached ParticleSystem when the end-of-story event fires; particles
 * already emitted live out their lifetime.
 */
using UnityEngine;

public class FinalSceneDust : MonoBehaviour {
	
	private ParticleSystem _particleSystem;
	
	private void Awake() {
		_particleSystem = GetComponent<ParticleSystem> ();
	}
	
	private void OnEnable() {
		TheEndAnimationEvents.OnEndOfStory += DisableParticle;
	}
	
	private void OnDisable() {
		TheEndAnimationEvents.OnEndOfStory -= DisableParticle;
	}
	
	private void DisableParticle() {
		_particleSystem.enableEmission = false;
	}
}
