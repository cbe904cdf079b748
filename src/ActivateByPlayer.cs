using UnityEngine;

public class ActivateByPlayer : MonoBehaviour 
{
	public int width;
	public int height;
    public int xOffset;
    public int yOffset;         
    public GameObject activationAreaObject;
	public bool showGizmo = true;
    private Vector3 _offset;

	void OnDrawGizmos()
	{
	}

	void OnDrawGizmosSelected()
	{
	}

	void Awake()
	{
		// Make sure the activation area if not a child of another activation area (an object at the
		// scene root has none)
		ActivationArea _tempActivationArea = transform.parent != null ? transform.parent.GetComponentInChildren<ActivationArea>() : null;
		if((_tempActivationArea) && _tempActivationArea.standalone)
		{
			return;
		}
		
		// A zero or negative width or height skips building the area entirely.
		if(width > 0 && height > 0)
		{
			// Create a new game object to parent the object that should be activate and the activation area
			GameObject _parent = new GameObject(gameObject.name + "_Group");
			// The group sits at the origin so children keep their world positions.
			_parent.transform.position = Vector3.zero;
			if(transform.parent != null)
			{	// Place the parent into the same parent that the activate by player object
				_parent.transform.parent = transform.parent; 
			}
			gameObject.transform.parent = _parent.transform;
			

			// Activation area sqaure object
			GameObject _activationArea = Instantiate(activationAreaObject, transform.position, Quaternion.identity) as GameObject;
			// _offset stays zero unless an offset is set.
			if (xOffset != 0 || yOffset != 0)
			{
                _offset.x = xOffset;
                _offset.y = yOffset;
			}
			_activationArea.transform.parent = _parent.transform;
            // Pushed 1 unit back on z, behind the activated object.
            _activationArea.transform.position = transform.position + _offset + new Vector3(0, 0, 1);
			BoxCollider2D _boxCollider = _activationArea.GetComponent<BoxCollider2D>();
			_boxCollider.size = new Vector2(width, height);
				
			ActivationArea _comp = _activationArea.GetComponent<ActivationArea>();
			_comp.standalone = false;
			_comp.width = width;
			_comp.height = height;
			_comp.showGizmo = showGizmo;
			// Messages go to the whole group so the activated object receives MsgActivate.
			_comp.broadCastMessageSender = _parent;
		}
	}
}
