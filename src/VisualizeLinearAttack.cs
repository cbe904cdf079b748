/*
 * Shows a linear attack area as a quad placed under the enemy's sprite child. The quad is range
 * long and width tall, and it starts at the enemy's collider edge.
 */
using UnityEngine;

public class VisualizeLinearAttack : EnemyVisualAttackDebug
{
	private float _size;

	public float width
	{
		get;
		set;
	}
	
	public override void Start ()
	{
		// The enemy's world width is computed before base.Start, because base.Start builds the
		// quad that uses it.
		_size = parentTransform.GetComponent<BoxCollider2D>().size.x * parentTransform.localScale.x;
		base.Start();
	}	
	
	public override void UseHitPlanesForDebug()
	{
		if(GetComponent<MeshCollider>())
		{
			Destroy(gameObject.GetComponent<MeshCollider>());
		}
		
		gameObject.name = "HitArea";
		Shader shader = Shader.Find("Sprites/Default");
		gameObject.renderer.material = new Material(shader);	
		gameObject.renderer.material.color = _defaultColor;
		gameObject.transform.parent = parentTransform.FindChild("_Sprites");
		
		SetHitPlanePosition(gameObject, range);
		gameObject.transform.rotation = parentTransform.FindChild("_Sprites").localRotation;
	}
	
	void SetHitPlanePosition(GameObject quad, float attackRange)
	{
		// The offset puts the quad's near edge on the enemy's edge. A width of 1 and a range of 2
		// give 0.5 + 1 = 1.5, so the quad spans 0.5 to 2.5.
		float dstToEdge = _size / 2 + attackRange / 2;
		
		quad.transform.localScale = new Vector3(attackRange, width, 0);
		quad.transform.localPosition = new Vector3(dstToEdge, 0, 0);
		quad.transform.rotation = parentTransform.localRotation;
	}
}
