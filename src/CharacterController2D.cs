using UnityEngine;

// Movement settings: the controller's defaults, or a ControllerVolume2D zone's while inside it.
[System.Serializable]
public class ControllerParameters2D {
	public Vector2 MaxVelocity = new Vector2(float.MaxValue, float.MaxValue);
	public float Gravity = -25f;
	public float JumpMagnitude = 12f;
	public float DoubleJumpMagnitude = 10f;
}

public class ControllerState2D {
	public bool IsGrounded { get; set; }
}

// Raycast platformer body: applies gravity, moves by Velocity with collisions against platformMask
// (one-way platforms block only from above while falling) and tells the ground it lands on and
// leaves with ControllerEnter2D / ControllerExit2D. Moves in LateUpdate, after the scripts set forces.
// The body is a characterSize box centred on the transform.
public class CharacterController2D : MonoBehaviour {
	const float SkinWidth = 0.02f;
	const int Rays = 4;

	public LayerMask platformMask;
	public LayerMask oneWayPlatformMask;
	public Vector2 characterSize = new Vector2(1, 1);
	public float oneWayDisableTime = 0.25f;
	public ControllerParameters2D DefaultParameters = new ControllerParameters2D();

	Vector2 _velocity;
	ControllerParameters2D _zoneParameters;
	Transform _ground;
	Vector3 _groundPosition;
	bool _hasJumped, _hasDoubleJumped;
	float _oneWayDisabledUntil = float.MinValue;

	public ControllerState2D State { get; private set; }
	public Vector2 Velocity { get { return _velocity; } }
	public ControllerParameters2D Parameters { get { return _zoneParameters ?? DefaultParameters; } }
	public bool CanJump { get { return State.IsGrounded; } }
	public bool CanDoubleJump { get { return !State.IsGrounded && _hasJumped && !_hasDoubleJumped; } }

	void Awake() {
		State = new ControllerState2D();
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box != null) {
			characterSize = box.size;
		}
	}

	public void SetForce(Vector2 force) { _velocity = force; }
	public void SetHorizontalForce(float x) { _velocity.x = x; }
	public void SetVerticalForce(float y) { _velocity.y = y; }

	public void Jump() {
		_velocity.y = Parameters.JumpMagnitude;
		_hasJumped = true;
	}

	public void DoubleJump() {
		_velocity.y = Parameters.DoubleJumpMagnitude;
		_hasDoubleJumped = true;
	}

	public void DisableOneWayPlatformCollision() {
		_oneWayDisabledUntil = Time.time + oneWayDisableTime;
	}

	void LateUpdate() {
		float dt = Time.deltaTime;
		if (dt <= 0) {
			return;
		}
		ControllerParameters2D p = Parameters;
		_velocity.y += p.Gravity * dt;
		_velocity.x = Mathf.Max(-p.MaxVelocity.x, Mathf.Min(p.MaxVelocity.x, _velocity.x));
		_velocity.y = Mathf.Max(-p.MaxVelocity.y, Mathf.Min(p.MaxVelocity.y, _velocity.y));

		// A platform that moved since last frame carries the body standing on it.
		if (_ground && _ground.position != _groundPosition) {
			transform.position += _ground.position - _groundPosition;
		}

		// Rays start on the body's centre lines, so a body sunk into a platform is pushed back out.
		Vector2 delta = _velocity * dt;
		Vector2 center = transform.position;
		Vector2 half = characterSize * 0.5f;
		Transform hitTransform;
		if (delta.x != 0) {
			float dir = delta.x > 0 ? 1 : -1;
			float d = Cast(center + new Vector2(0, SkinWidth - half.y), new Vector2(0, 2 * (half.y - SkinWidth)), new Vector2(dir, 0), half.x + Mathf.Abs(delta.x), platformMask & ~oneWayPlatformMask, -1, out hitTransform);
			if (hitTransform != null) {
				delta.x = dir * (d - half.x);
				_velocity.x = 0;
			}
		}

		// One-way platforms block only a falling body whose bottom is at or above their top.
		bool down = delta.y <= 0;
		float vdir = down ? -1 : 1;
		int mask = down && Time.time >= _oneWayDisabledUntil ? (int)platformMask : platformMask & ~oneWayPlatformMask;
		float dv = Cast(center + new Vector2(delta.x + SkinWidth - half.x, 0), new Vector2(2 * (half.x - SkinWidth), 0), new Vector2(0, vdir), half.y + Mathf.Abs(delta.y), mask, half.y - 0.001f, out hitTransform);
		Transform ground = down ? hitTransform : null;
		if (hitTransform != null) {
			delta.y = vdir * (dv - half.y);
			_velocity.y = 0;
		}
		transform.position += new Vector3(delta.x, delta.y, 0);

		State.IsGrounded = ground != null;
		if (State.IsGrounded) {
			_hasJumped = _hasDoubleJumped = false;
		}
		if (ground != _ground) {
			Transform old = _ground;
			_ground = ground;
			if (old) {
				old.SendMessage("ControllerExit2D", this, SendMessageOptions.DontRequireReceiver);
			}
			if (ground) {
				ground.SendMessage("ControllerEnter2D", this, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (_ground) {
			_groundPosition = _ground.position;
		}
	}

	// Nearest hit of Rays parallel rays spread over span; hits at a ray's origin are ignored, and so are
	// one-way platforms nearer than oneWayMin (the body is passing through them).
	float Cast(Vector2 from, Vector2 span, Vector2 dir, float length, int mask, float oneWayMin, out Transform nearest) {
		float best = float.MaxValue;
		nearest = null;
		for (int i = 0; i < Rays; i++) {
			Vector2 origin = from + span * (i / (Rays - 1f));
			RaycastHit2D hit = Physics2D.Raycast(origin, dir, length, mask);
			float d = hit ? (hit.point - origin).magnitude : 0;
			if (hit && d < oneWayMin && (oneWayPlatformMask & (1 << hit.transform.gameObject.layer)) != 0) {
				hit = Physics2D.Raycast(origin, dir, length, mask & ~oneWayPlatformMask);
				d = hit ? (hit.point - origin).magnitude : 0;
			}
			if (hit && d > 0.0001f && d < best) {
				best = d;
				nearest = hit.transform;
			}
		}
		return best;
	}

	void OnTriggerEnter2D(Collider2D col) {
		ControllerVolume2D volume = col.GetComponent<ControllerVolume2D>();
		if (volume != null && volume.Paramters != null) {
			_zoneParameters = volume.Paramters;
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		ControllerVolume2D volume = col.GetComponent<ControllerVolume2D>();
		if (volume != null && volume.Paramters == _zoneParameters) {
			_zoneParameters = null;
		}
	}
}
