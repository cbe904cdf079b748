using UnityEngine;

/// <summary>
/// Keeps the camera on the player once StartUpCameraMove gives control back (at once in a scene without one),
/// with its view held between CameraBoundsManager's min and max bounds, read each frame as they change.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	private Camera _camera;
	private Transform _player;
	private bool _follow;

	void OnEnable()
	{
		StartUpCameraMove.OnActivatePlayerController += Follow;
	}

	void OnDisable()
	{
		StartUpCameraMove.OnActivatePlayerController -= Follow;
	}

	void Start()
	{
		_camera = GetComponent<Camera>();
		_follow = FindObjectOfType<StartUpCameraMove>() == null;
	}

	void Follow(bool follow)
	{
		_follow = follow;
	}

	void LateUpdate()
	{
		if (!_follow)
			return;

		if (_player == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
				return;
			_player = player.transform;
		}

		Vector3 min = CameraBoundsManager.Instance.minBounds.position;
		Vector3 max = CameraBoundsManager.Instance.maxBounds.position;
		float halfHeight = _camera.orthographicSize;
		float halfWidth = halfHeight * _camera.aspect;
		transform.position = new Vector3(Mathf.Clamp(_player.position.x, min.x + halfWidth, max.x - halfWidth),
			Mathf.Clamp(_player.position.y, min.y + halfHeight, max.y - halfHeight), transform.position.z);
	}
}
