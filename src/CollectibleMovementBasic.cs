using UnityEngine;

/// <summary>
/// Drop movement: enabled at the drop point, the item pops out (up, and sideways by a random amount) and
/// falls until it lands on a platform in platformMask, then rests. Disabled (parked) it stays still.
/// </summary>
public class CollectibleMovementBasic : MonoBehaviour
{
	public LayerMask platformMask;
	public float popUpSpeed = 6f;
	public float maxSideSpeed = 2f;
	public float gravity = 20f;
	// Distance from the pivot down to the item's bottom: it rests this far above the ground.
	public float halfHeight = 0.25f;

	private Vector2 _velocity;
	private bool _grounded;

	void OnEnable()
	{
		_velocity = new Vector2(Random.Range(-maxSideSpeed, maxSideSpeed), popUpSpeed);
		_grounded = false;
	}

	void Update()
	{
		if (_grounded) return;
		_velocity.y -= gravity * Time.deltaTime;
		Vector3 position = transform.position;
		Vector3 step = _velocity * Time.deltaTime;
		if (_velocity.y < 0) {
			RaycastHit2D hit = Physics2D.Raycast(position, -Vector2.up, halfHeight - step.y, platformMask);
			if (hit) {
				transform.position = new Vector3(position.x + step.x, hit.point.y + halfHeight, position.z);
				_grounded = true;
				return;
			}
		}
		transform.position = position + step;
	}
}
