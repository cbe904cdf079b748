/*
 * Broadcasts MsgActivate(true) through broadCastMessageSender and all its children when a
 * Player-tagged collider enters the trigger, and MsgActivate(false) when it leaves, so a group of
 * objects wakes only around the player.
 */
using UnityEngine;

public class ActivationArea : MonoBehaviour 
{
	public bool standalone;
	
	public int width;
	public int height;
    public int xOffset;
    public int yOffset;
    public bool showGizmo = true;
	[HideInInspector]
	public GameObject broadCastMessageSender; // the root transform
	
	private bool _isActive;

	void Awake()
	{
		// A standalone area broadcasts to its own parent; otherwise ActivateByPlayer assigns the
		// group root after creating this area.
		if(standalone)
		{
			broadCastMessageSender = transform.parent.gameObject;
		}
	}
	
	void OnDrawGizmos() 
	{
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player") && !_isActive)
		{
			_isActive = true;
			broadCastMessageSender.BroadcastMessage("MsgActivate", _isActive, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag("Player") && _isActive && !UnitySingleton<GameManager>.Instance.isGameOver)
		{
			_isActive = false;
			broadCastMessageSender.BroadcastMessage("MsgActivate", _isActive, SendMessageOptions.DontRequireReceiver);
		}
	}
}
