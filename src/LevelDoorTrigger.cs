/*
 * Links doors that share a doorId through the static OnPlayerEnteredTheDoor event, which every
 * enabled door hears. The door the player taps, clicks or fires at raises its id; a matching door
 * that was not the one used blocks input, moves the player to its own spawnPoint after
 * teleportationDuration, then unblocks input.
 */
using UnityEngine;
using System.Collections;

public class LevelDoorTrigger : MonoBehaviour 
{
	public static event System.Action<int> OnPlayerEnteredTheDoor;
    public static event System.Action<bool> ActivateInputs;

    public int doorId;
    public Transform spawnPoint;
    public SpriteRenderer tapToEnter;
    
	/// <summary>
	/// True on the door just used, which makes it skip its own event; ReActivateDoor clears it
	/// after teleportationDuration.
	/// </summary>
	private bool _hasTouched;
	private Transform _player;
    private RaycastHit2D _hitInfo;
    private bool _joystickConnected;
	private float _teleportationDuration = 0.25f; // remove some magic numbers
	private Vector2 _touchPosition = Vector2.zero; // remove some magic numbers

	public float teleportationDuration
	{
		get{ return _teleportationDuration;}
	}

	void Awake()
	{
		tapToEnter.color = new Color(1, 1, 1, 0);
	}
	
	void OnEnable()
	{
		OnPlayerEnteredTheDoor += ChangePlayerPosition;
        CheckForControllers.OnConnectedJoystick += JoystickConnected;
	}
	
	void OnDisable()
	{
        OnPlayerEnteredTheDoor -= ChangePlayerPosition;
        CheckForControllers.OnConnectedJoystick -= JoystickConnected;
	}

	void Start()
	{
		_player = UnitySingleton<GameManager>.Instance.player;
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player"))
		{
			StartCoroutine(SpriteFade.FadeAlphaTo(tapToEnter, 1f, 0.35f, true, InterpolationType.Hermite));
		}
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		if(!_hasTouched && col.CompareTag("Player"))
		{
            if(_joystickConnected)
            {	            
                UseJoystickEvents();
            }
            else
            {
                UseTouchEvents();
            }
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag("Player"))
		{
			StartCoroutine(SpriteFade.FadeAlphaTo(tapToEnter, 0f, 0.35f, true, InterpolationType.Hermite));
		}
	}

	IEnumerator EnableInputs()
	{
		yield return new WaitForSeconds(teleportationDuration);
		_player.position = spawnPoint.position;

		if(ActivateInputs != null)
		{
			ActivateInputs(true);
		}
	}

	private void UseTouchEvents()
	{
		_touchPosition.x = Input.touchCount > 0? Camera.main.ScreenToWorldPoint(Input.touches[0].position).x : 0;
		_touchPosition.y = Input.touchCount > 0? Camera.main.ScreenToWorldPoint(Input.touches[0].position).y : 0;
		// A zero direction makes the cast test only the collider under the touch point; with no
		// touch the point is (0,0) and the touchCount check below rejects it.
		_hitInfo = Physics2D.Raycast(_touchPosition, Vector2.zero); // Convert the 2d touch position to raycast fake 3d position
		
		if(!_hasTouched && Input.touchCount > 0 && _hitInfo.transform == transform)
		{
			_hasTouched = true;
			AcrtivateDoor();
		}
	}

	private void UseJoystickEvents()
	{
		_touchPosition.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		_touchPosition.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
		_hitInfo = Physics2D.Raycast(_touchPosition, Vector2.zero); 
		
		// Grouped as (not yet used and mouse pressed over this door) or fire button down, so the
		// fire button alone is enough while the player stays in the trigger.
		if(!_hasTouched && Input.GetMouseButtonDown(0) && _hitInfo.transform == transform || UnitySingleton<InputManager>.Instance.FireButtonDown())
		{			
			_hasTouched = true;
			AcrtivateDoor();
		}
	}

    private void AcrtivateDoor()
    {	
        StartCoroutine("ReActivateDoor");
        if(OnPlayerEnteredTheDoor != null)
        {
            OnPlayerEnteredTheDoor(doorId);
        }
    }

	private void ChangePlayerPosition(int id)
	{
		if(!_hasTouched && id == doorId)
		{
			// Example: door A with doorId 2 is tapped, sets _hasTouched and raises 2; door B with
			// doorId 2 runs this, inputs go off, and 0.25 s later the player lands at B's
			// spawnPoint with inputs back on.
			StartCoroutine("EnableInputs");

            if(ActivateInputs != null)
			{
				ActivateInputs(false);
			}
		}
	}

	IEnumerator ReActivateDoor()
	{
		yield return new WaitForSeconds(teleportationDuration);
		_hasTouched = false;
	}
    	
    private void JoystickConnected(bool connected)
    {
        _joystickConnected = connected;
    }
}
