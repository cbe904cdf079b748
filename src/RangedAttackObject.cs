using UnityEngine;

// Ranged object class, inherits from BasicMovement
public class RangedAttackObject : BasicMovement {

	// Ray bounds shortening
	public Vector3 rayPosition {
		// The ray starts at the leading edge, half the width ahead of the facing side; with
		// halfSizeX 0.5 at x 3 facing right it starts at 3.5.
		get { return direction == 1 ? transform.position + new Vector3(halfSizeX, 0, 0) : transform.position + new Vector3(-halfSizeX, 0, 0); }
	}

	public bool destroyOnGroundCollide;					// destroy object when it comes into the ground collide
	public bool destroyOnWallCollide = false;			// destroy object when it comes into the wall collide
	public bool useLifeTime = false;					// destroy after given time.

	public bool bounceWithPlayerAttack;					// can object bounce with player attack ?

	public bool targetLock;								// Locks the target
	public AudioClip projectileSfx;						// Object instantiate sfx
	public AudioClip destroySfx;						// Object death sfx
	public string destroyFxName;						// Object death particle
	public float initialForceY = 2f;					// Initial vertical velocity
	public float initialForceX = 2f;					// Initial horizontal velocity
	public float bounceForceY = 0.5f;					// Second vertical velocity
	public float bounceForceX = 1f;						// Second horizontal bounce force
	public float bounceReduce = 0.5f;					// Bounce on ground multiplier
	public bool castHorizontalRays = true;				// Use horizontal rays for wall collide
	public float lifeTime = 2f;							// Total Lifetime
	public float timeToTarget = 1f;						// The tıme it takes the object to reach the target
	public float sfxVolume = 1f;						// sfx volume

	private int _bounceCount;							// bounce counter
	private int _maxBounceCount = 3;					// max bounce count
	private Transform _player;							// player

	// Initial setup
	public override void Start () {
		base.Start();
		_player = UnitySingleton<GameManager>.Instance.player;
		if(!targetLock) {
			SetVerticalVelocity( initialForceY ); // Give to force it
			if( castHorizontalRays ) {
				SetHoriontalVelocity( initialForceX * direction ); }
		} else {
			// Target lock replaces the fixed forces with an arc that reaches the player's current
			// position in timeToTarget seconds.
			SetVerticalVelocityRaw( CalculateInitialVelocity().y );
			if( castHorizontalRays ) {
				SetHoriontalVelocity( CalculateInitialVelocity().x ); }
		}
		if( projectileSfx != null )
			UnitySingleton<AudioManager>.Instance.PlayOneShot(projectileSfx, sfxVolume);
	}

	public virtual void Update () {
		Move(); // Move
		// The ray length is Time.deltaTime world units, not the distance travelled this frame.
		if( castHorizontalRays && Physics2D.Raycast(rayPosition, Vector2.right * direction, Time.deltaTime, platformMask) ){ // Hit the wall
			if( !destroyOnWallCollide ) {
				Flip();
				SetHoriontalVelocity( bounceForceX * direction );
			} else {
				DestroyObject(); }
		}
		// Use life Time
		if( useLifeTime ) {
			lifeTime -= Time.deltaTime;
			if( lifeTime <= 0 ) {
				DestroyObject(); }
		}

		// Hit The ground.
		if( isGrounded ) {
			// Every grounded frame counts as a bounce; the third one destroys the object unless
			// useLifeTime is set.
			_bounceCount ++; // Bounce count is up.
			if( destroyOnGroundCollide || _bounceCount >= _maxBounceCount ) { // Destroy . when is meet the destroy condition.
				if(!useLifeTime) {
					DestroyObject(); }
			}
			SetVerticalVelocity( bounceForceY );
			// With bounceReduce 0.5, successive bounces use 0.5, 0.25, then 0.125.
			bounceForceY *= bounceReduce; // Reduce bounce force on every bounce.
		}
	}

	// Destroy Object
	void DestroyObject( float delay = 0 ) {
		// Notifies sibling components such as RangedObjectBombEffect before destruction.
		SendMessage("MsgOnDestroyObject", SendMessageOptions.DontRequireReceiver );
		if(destroySfx != null)
			UnitySingleton<AudioManager>.Instance.PlayOneShot(destroySfx, sfxVolume);
		if( destroyFxName != string.Empty )
			UnitySingleton<PoolManager>.Instance.Instantiate( destroyFxName, transform.position, _sprites.rotation);
		// Destroy takes effect at end of frame, so the rest of this Update still runs.
		Destroy(gameObject, delay );
	}

	Vector3 CalculateInitialVelocity() {
		Vector3 difference = _player.position - _transform.position;
		Vector3 horizontalVector = difference;
		horizontalVector.y = 0;
		float differenceY = difference.y;
		float differenceX = horizontalVector.magnitude;
		float timeToTarget = this.timeToTarget;
		
		// With gravity as downward acceleration g, rising dy in time t needs vy = dy/t + g*t/2; dy
		// 2, t 1, g 10 gives 7.
		float verticalForce = differenceY / timeToTarget + 0.5f * gravity * timeToTarget;
		// Horizontal speed stays constant: flat distance divided by time, so 4 units in 1 second
		// gives 4.
		float horizontalForce = differenceX / timeToTarget;
		
		Vector3 normalizedVector = horizontalVector.normalized;
		normalizedVector *=horizontalForce;
		
		normalizedVector.y = verticalForce;
		
		return normalizedVector;
	}
	//////////////////////////////
	// Collisions
	//////////////////////////////

	// Get Hit From Player
	// Flip & add a bounce force
	void MsgGetHitByPlayer( int attackStrength ) {
		if(bounceWithPlayerAttack){
			// Flip first, so direction already holds the new facing when the speed is set.
			Flip();
			SetHoriontalVelocity( Mathf.Abs(velocity.x) * direction );
		}
	}

	void MsgDestroyOnTrigger() {
		DestroyObject();
	}
}
