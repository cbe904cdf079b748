/*
 * Caches the object's transform, its box collider and its "_Sprites" child. It derives half
 * extents from the collider size times the local scale. FlipSprite turns the sprites to match the
 * current direction.
 */
using UnityEngine;

public class BasicAttributes : MonoBehaviour 
{	
	public LayerMask platformMask;

	[HideInInspector] public Transform _transform;
	[HideInInspector] public BoxCollider2D _collider;
	[HideInInspector] public Transform _sprites;

	public float halfSizeX
	{
		get;
		private set;
	}
	
	public float halfSizeY
	{
		get;
		private set;
	}
	
	public  int direction
	{ 
		get; 
		set; 
	}
	
	public bool isActive
	{
		get;
		set;
	}
	
	public virtual void Awake()
	{
		_transform = transform;
		_collider = GetComponent<BoxCollider2D>();
		_sprites = transform.FindChild("_Sprites");
		
		// A 2-unit-wide collider at x scale 1.5 gives 2 * 1.5 * 0.5 = 1.5.
		halfSizeX = _collider.size.x * _transform.localScale.x * 0.5f;
		halfSizeY = _collider.size.y * _transform.localScale.y * 0.5f;
	}

	public void FlipSprite()
	{
		// Direction 1 leaves the sprites unrotated. Any other value, including 0, turns them 180
		// degrees about Y.
		_sprites.localEulerAngles = (direction == 1) ? Vector3.zero :new Vector3(0f,180f,0f);
	}
}
