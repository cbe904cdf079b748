using UnityEngine;

/// <summary>
/// Level-start camera move: takes input from the player while it moves this transform from where it
/// starts to targetPosition over duration seconds, then gives it back.
/// </summary>
public class StartUpCameraMove : MonoBehaviour
{
	public static event System.Action<bool> OnActivatePlayerController;

	public Vector3 targetPosition;
	public float duration = 2f;

	private Vector3 _startPosition;
	private float _time;

	void Start()
	{
		_startPosition = transform.position;
		if (OnActivatePlayerController != null) OnActivatePlayerController(false);
	}

	void Update()
	{
		_time += Time.deltaTime;
		if (_time < duration) {
			transform.position = Vector3.Lerp(_startPosition, targetPosition, _time / duration);
			return;
		}
		transform.position = targetPosition;
		enabled = false;
		if (OnActivatePlayerController != null) OnActivatePlayerController(true);
	}
}
