/*
 * On Start, creates a rope copy at _startPoint beside this object. While activated, it sets the
 * rope's y scale every frame to the drop from the start position to _endPoint.
 */
using UnityEngine;
using System.Collections;

public class SpiderRope : MonoBehaviour {
	public GameObject rope;
	public Transform _startPoint;
	public Transform _endPoint;

	GameObject _rope;
	Vector3 _startPosintPos;

	// Use this for initialization
	void Start () {
		InstantiateRope ();
	}
	IEnumerator AnimateRope () {
		Vector3 scaleOfRope = _rope.transform.localScale;

		while (true) {

			// The start height is fixed, so only the end point moves the length; for example,
			// start y 5 and end y 2 give a scale of 3.
			scaleOfRope.y = _startPosintPos.y - _endPoint.position.y;
			_rope.transform.localScale = scaleOfRope;
			yield return null;
		}
	}

	void InstantiateRope () {
		_rope = Instantiate (rope, _startPoint.position, Quaternion.identity) as GameObject;
		_startPosintPos = _startPoint.position;
		_rope.transform.parent = transform.parent;
	}

	void MsgActivate (bool activate) {
		if (activate)
			StartCoroutine ("AnimateRope");
		else
			StopCoroutine ("AnimateRope");
	}
}
