using UnityEngine;
using System.Collections;

public class FlippablePlatform : MonoBehaviour {
	EdgeCollider2D _collider;
	Transform _sprites;
	void Awake () {
		_sprites = transform.FindChild ("_Sprites");
		_collider = GetComponentInChildren <EdgeCollider2D>();

		// Lifts the edge collider a quarter unit above its placed position.
		_collider.transform.position += Vector3.up * 0.25f;
	}
	IEnumerator CheckRotation () {
		while (true) {
			yield return new WaitForEndOfFrame ();
			// The collider is solid only when the sprites are upright or upside down, to within
			// rounding; any tilt makes the platform passable.
			_collider.enabled = Mathf.Approximately(Mathf.Abs(_sprites.up.y), 1.0f);
			yield return null;
		}
	}
	void MsgActivate (bool activate) {
		if (activate)
			StartCoroutine ("CheckRotation");
		else
			StopCoroutine ("CheckRotation");
	}
	/// <summary>
	/// Both flip ends re-enable the collider directly, without waiting for the rotation check.
	/// </summary>
	void MsgOnEndOfForwardCurve () {
		_collider.enabled = true;
	}
	void MsgOnEndOfBackwardCurve () {
		_collider.enabled = true;
	}
}
