/*
 * When the final boss dies, slides maxBoundsPoint 7 units along x over 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraBoundsEdit : MonoBehaviour {
	public Transform maxBoundsPoint;
	private Vector3 _vel;

    void OnEnable(){
        BossManager.OnFinalBossIsDead += MoveBounds;
    }

	void OnDisable(){
        BossManager.OnFinalBossIsDead -= MoveBounds;
	}

	IEnumerator MoveCameraBounds(){
        Vector3 _targetPosition = maxBoundsPoint.position + new Vector3(7f, 0f, 0f);
        Vector3 _startPosition = maxBoundsPoint.position;
        float _startTime = Time.time;
        float _t = 0f;
        float _duration = 2f;
        // Vector3.Lerp clamps t, so the last pass, where t passes 1, lands exactly on the target.
        while (_t <= 1f){
            _t = (Time.time - _startTime) / _duration;
            maxBoundsPoint.position = Vector3.Lerp (_startPosition, _targetPosition, _t);
            yield return null;
        }

    }

	void MoveBounds () {
        StartCoroutine ("MoveCameraBounds");
	}
}
