using UnityEngine;

// Activate an object when it is visible by the camera
// the object and its children object will be activate/deactivate
public class ActivateByCamera : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer; // optional drag a sprite renderer to do the visiable test
	
	void Awake()
	{
		// Without an assigned renderer the first child SpriteRenderer is used; one must exist or
		// AddComponent fails.
		SpriteRenderer _tempSpriteRenderer = spriteRenderer == null? GetComponentInChildren<SpriteRenderer>() : spriteRenderer;
		VisibleByCamera _tempComponent = _tempSpriteRenderer.gameObject.AddComponent<VisibleByCamera>();
		// The visibility component sits on the renderer but toggles this whole object.
		_tempComponent.rootObject = gameObject; // root object
	}
}
