/*
 * Shows a circular attack area as a sphere primitive, centred on the enemy's sprite child and
 * sized to the attack range.
 */
using UnityEngine;

public class VisualizeCircularAttack : EnemyVisualAttackDebug
{
	private float radius
	{
		get 
		{
			return range; 
		}
	}

	void Awake()
	{
		// This halves the alpha of the default colour, so 0.4 becomes 0.2.
		_defaultColor *= new Color(1, 1, 1, 0.5f);
	}

	public override void UseHitPlanesForDebug()
	{
		if(GetComponent<SphereCollider>())
		{
			// The primitive's 3D collider is removed so that the visual does not collide.
			Destroy(gameObject.GetComponent<SphereCollider>());
		}
		
		gameObject.name = "HitArea";
		Shader shader = Shader.Find("Sprites/Default");
		gameObject.renderer.material = new Material(shader);	
		gameObject.renderer.material.color = _defaultColor;
		gameObject.transform.parent = parentTransform.FindChild("_Sprites");
		// The primitive sphere is one unit across, so it is scaled to twice the radius.
		gameObject.transform.localScale = Vector3.one * radius * 2;
		
		SetHitPlanePosition();
	}

	void SetHitPlanePosition()
	{
		gameObject.transform.localPosition = Vector3.zero;
	}
}
