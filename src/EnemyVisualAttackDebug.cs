/*
 * Base for attack-area visuals. Start calls the overridable UseHitPlanesForDebug to build the
 * shape. ChangeColor flashes hitColor and returns to _defaultColor after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class EnemyVisualAttackDebug : MonoBehaviour
{
	public Transform parentTransform;
	/// <summary>
	/// An alpha of 0 makes the area invisible except during a flash.
	/// </summary>
	public Color _defaultColor = new Color(0,0,1,0);
	public Color hitColor = new Color(0,1,1,0.1f);
	
	float hitAnimationLength = 0.1f;
	
	public float range
	{
		get;
		set;
	}
	
	virtual public void Start()
	{
		UseHitPlanesForDebug();
	}
	
	virtual public void UseHitPlanesForDebug()
	{
		
	}

	public void ChangeColor()
	{
		// A new hit restarts the timer, so quick hits keep the flash colour on.
		gameObject.renderer.material.color = hitColor;
		
		StopCoroutine("SetTheDefaultColor");
		StartCoroutine("SetTheDefaultColor");
	}
	
	IEnumerator SetTheDefaultColor()
	{
		yield return new WaitForSeconds(hitAnimationLength);
		gameObject.renderer.material.color = _defaultColor;
	}
}
