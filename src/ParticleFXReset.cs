/*
 * Sends messageName to the parent once each time the particle system empties after having had
 * particles.
 */
using UnityEngine;

public class ParticleFXReset : MonoBehaviour {
	public string messageName;
	
	private ParticleSystem _particleSystem;
	/// <summary>
	/// Starting true means a system that is empty at load sends nothing until particles have
	/// appeared.
	/// </summary>
	private bool _messageSended  = true;
	
	private void Awake() {
		_particleSystem = GetComponent<ParticleSystem> ();
	}
	
	private void Update() {
		if(_particleSystem.particleCount == 0 && !_messageSended) {
			_messageSended = true;
			transform.parent.gameObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
		}else if(_particleSystem.particleCount > 0 && _messageSended) {
			_messageSended = false;
		}
	}
}
