/*
 * Flies a boss projectile toward targetPosition, either straight along a direction fixed in Start
 * or by steering toward that point, and destroys it when its lifetime runs out or a trigger
 * message arrives. targetPosition has to be set before Start runs, since the straight direction
 * and initial facing come from it.
 */
using UnityEngine;

public class Boss_1_Phase_1_Projectile : MonoBehaviour {
	public bool followPlayer;
	public float speed;
	public float followSpeed;
	public float followSensitive = 10f;
	public float sfxVolume = 1f;
	public float lifeTime;
	public bool lookAtPlayer;
	public AudioClip throwSfx;
	public AudioClip destroySfx;
	
	public Vector3 targetPosition;
	
	private Vector3 initialVector;
	
	private Transform _transform;
	private Vector3 _currentVel;
	
	private Transform _sprites;
	
	private void Awake() {
		_sprites = transform.FindChild("_Sprites");
		_transform = transform;
	}
	
	private void Start() {
		
		initialVector = SetInitialVelocity();
		float angle = Mathf.Atan2(initialVector.y, initialVector.x) * Mathf.Rad2Deg;
		if (!followPlayer && lookAtPlayer)
			_sprites.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		if (followPlayer)
			_transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		
		
		if (throwSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(throwSfx, sfxVolume);
		
	}
	
	private void Update () {
		// The object is removed on the first frame lifeTime drops below zero, without the destroy
		// sound.
		if (lifeTime >= 0) {
			lifeTime -= Time.deltaTime;
			
			if (!followPlayer) {
				_transform.Translate( initialVector * Time.deltaTime * speed);
			}
			
			else {
				_transform.Translate(_transform.right * Time.deltaTime * followSpeed, Space.World);
				
				Vector3 directedVector = targetPosition - _transform.position;
				float angle = Mathf.Atan2(directedVector.y, directedVector.x) * Mathf.Rad2Deg;
				Quaternion angleQ = Quaternion.AngleAxis (angle, Vector3.forward);
				
				// Turns at most deltaTime × followSensitive × 30 degrees per frame toward the
				// target; at the default 10 that is 300 degrees per second, and lower values give
				// wider arcs.
				_transform.rotation = Quaternion.RotateTowards(_transform.rotation, angleQ, Time.deltaTime * followSensitive * 30);
				
				if (!lookAtPlayer) {
					_sprites.transform.eulerAngles = Vector3.zero;
				}
				
			}
		} else {
			DestoyObject(false);
		}
	}
	
	private Vector3 SetInitialVelocity() {
		return (targetPosition - _transform.position).normalized;
	}
	
	
	private void DestoyObject(bool playSfx) {
		if (playSfx && destroySfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(destroySfx, sfxVolume);
		Destroy (gameObject);
	}
	
	private void MsgDestroyOnTrigger() {
		DestoyObject(true);
	}
}
