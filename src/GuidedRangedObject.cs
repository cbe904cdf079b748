/*
 * Moves a projectile toward the player and destroys it when its lifetime runs out or a trigger
 * message arrives. It moves either in a straight line fixed at spawn or by steering its rotation
 * toward the player every frame. Start takes the player transform from GameManager and aims the
 * sprites or the root. Update spends lifeTime and moves the object. Both paths end in
 * DestoyObject, which plays an optional sound and spawns a pooled effect before destroying the
 * object.
 */
using UnityEngine;

public class GuidedRangedObject : MonoBehaviour {
	
	public bool followPlayer;
	public float speed;
	public float followSpeed;
	public float followSensitive = 10f;
	public float lifeTime;
	public bool lookAtPlayer;
	public AudioClip throwSfx;
	public AudioClip destroySfx;
	public float sfxVolume = 1f;
	public string destroyFxName;

	private Transform _player;
	private Vector3 initialVector;
	private Transform _transform;
	private Vector3 _currentVel;
	private Transform _sprites;

	void Awake () {
		_sprites = transform.FindChild("_Sprites");
		_transform = transform;
	}

	void Start () {
		_player = UnitySingleton<GameManager>.Instance.player;
		// The player must already be set here, since the direction is the normalized vector from
		// this object to the player at spawn and never changes afterward in straight-line mode.
		initialVector = SetInitialVelocity();
		float rot_z = Mathf.Atan2(initialVector.y, initialVector.x) * Mathf.Rad2Deg;
		if( !followPlayer && lookAtPlayer ){
			_sprites.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);  
		} else if(followPlayer) {
			_transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);  
		}
		if(throwSfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(throwSfx, sfxVolume);

	}
	
	// Update is called once per frame
	void Update () {
		if( lifeTime >= 0 ) {
			lifeTime -= Time.deltaTime;
			if(!followPlayer){
				// Translate works in local space here; Start only rotates _sprites in this mode,
				// so the root's own rotation shapes the path.
				_transform.Translate( initialVector * Time.deltaTime * speed ); // Sadece çizgisel olarak hareket eder.
			} else {
				_transform.Translate( _transform.right * Time.deltaTime * followSpeed, Space.World ); // followSpeed den sürekli ileri bak.
				Vector3 diff = _player.position - _transform.position; // Takip edeceği hedefe doğru kendisini döndürsün.
				float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
				Quaternion rot_to = Quaternion.AngleAxis(rot_z, Vector3.forward);
				// Turns at most deltaTime * followSensitive * 30 degrees per frame; with the
				// default 10 that is 300 degrees per second, about 5 degrees at 60 fps.
				_transform.rotation = Quaternion.RotateTowards( _transform.rotation , rot_to, Time.deltaTime * followSensitive * 30); // Sprite'ı odağına döndür.
				// Resets the sprites' world rotation every frame so they stay level while the root
				// turns toward the player.
				if( !lookAtPlayer )
					_sprites.transform.eulerAngles = Vector3.zero;
			}
		} else {
			DestoyObject(false);
		}
	}

	Vector3 SetInitialVelocity() {
		return (_player.position - _transform.position).normalized;
	}

	// Destroy Object
	void DestoyObject( bool playSfx ) {
		if(playSfx && destroySfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(destroySfx, sfxVolume);
		if(destroyFxName != string.Empty)
			UnitySingleton<PoolManager>.Instance.Instantiate(destroyFxName, transform.position, _sprites.rotation);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Trigger-driven destruction plays the destroy sound, while lifetime expiry passes false and
	/// stays silent.
	/// </summary>
	void MsgDestroyOnTrigger() {
		DestoyObject(true);
	}

}
