/*
 * Swings the platform around its start position on a sine of game time, 5 units horizontally or,
 * with IsGoingUp, 3 units vertically. Pressing P on a rising platform stops its motion and moves
 * it to height 20.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	
	public bool IsGoingUp;
	
	Vector3 _startPosition;
	
	//For platform, which is going to up
	bool _hasPressed = false;

	void Awake () {
		_startPosition = transform.position;
	}
	
	void Update () {

		if (!IsGoingUp) 
			transform.position = _startPosition + (Vector3.right * -Mathf.Sin (Time.time) * 5.0f);
		else if (IsGoingUp && !_hasPressed) 
			transform.position = _startPosition + (Vector3.up * -Mathf.Sin (Time.time) * 3.0f);

		if (IsGoingUp && Input.GetKeyDown (KeyCode.P)) {
			_hasPressed = true;
			transform.position = new Vector3(transform.position.x, 20, transform.position.z);
		}
	}
}
