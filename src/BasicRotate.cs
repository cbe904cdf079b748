using UnityEngine;
using System.Collections;

/// <summary>
/// Rotates a transform around its local Z axis between a start and target angle, driven by forward
/// and backward curves, ping-ponging unless fullCycle is set.
/// </summary>
public class BasicRotate : MonoBehaviour 
{
	// Specify a transform to rotate here or it will default to the transform	
	// this animation component is attached to.
	public Transform 	transformToRotate;
	public bool			fullCycle;				// Ends to returns back to original angle no need to restart.
	public float		angle;					// Limiter forward is always +, backward is always -.
	public float 		speed;
	public float 		timeOffset;				// For startup out of phase.
	public float		waitOnStart;			// delay before starting the first animation.
	public bool			centerAnimation;
	public AnimationCurve forwardCurve;
	public float		waitOnForwardCurveEnd;
	public AnimationCurve backwardCurve;
	public float		waitOnBackwardCurveEnd;
	public bool 		reverse;				// Permantely reverse angle.
	public bool			animateOnStart;
	
	public bool			showGizmo;
	
	private Transform 	_transform;
	private Vector3 	_localEulerAngles;
	
	private Vector3	_startRotationEuler;
	private Vector3	_targetRotationEuler;
	
	// Runtime.
	private AnimationCurve _animCurve {
		get {
			return (movementDirection == 1 ? forwardCurve : backwardCurve);
		}
	}
	
	private int _reverseDirection {
		get {
			return (reverse) ? -1 : 1;
		}
	}
	
	public int movementDirection {
		get;
		private set;
		// 1 for forward, -1 for backward.
	}
	
	private void Awake() {
		// Resolved once here, so changing transformToRotate after Awake has no effect.
		_transform = transformToRotate == null ? transform : transformToRotate;
		// Default will be to use the attached Transform.
		
		if (fullCycle) {
			forwardCurve.preWrapMode = WrapMode.Loop;
			forwardCurve.postWrapMode = WrapMode.Loop;
		}
		if (fullCycle) {
			// A full cycle always spans 360 degrees and is never centred, overriding inspector
			// values.
			angle = 360;
			centerAnimation = false;
		}
		movementDirection = 1;
	}
	
	private void Start() {
		
		// Centred mode splits the angle around the current Z, e.g. angle 90 swings from z-45 to
		// z+45; otherwise it goes from z to z+90.
		_startRotationEuler = centerAnimation ? 
			new Vector3 (_transform.localEulerAngles.x, _transform.localEulerAngles.y, _transform.localEulerAngles.z - ((_reverseDirection * angle) / 2)) :
			_transform.localEulerAngles;
		_targetRotationEuler = centerAnimation ? 
			new Vector3 (_transform.localEulerAngles.x, _transform.localEulerAngles.y, _transform.localEulerAngles.z + ((_reverseDirection * angle) / 2)) :
			new Vector3 (_transform.localEulerAngles.x, _transform.localEulerAngles.y, _transform.localEulerAngles.z + ((_reverseDirection * angle) ));
		
		if (animateOnStart) {
			StartCoroutine("RotateBasic");
		}
	}
	
	private IEnumerator RotateBasic() {
		float _startTime = Time.time;
		
		while (true) {
			
			// The curve input passes 1 plus two frames of slack before flipping, so the curve end
			// is reached; fullCycle never flips and relies on the looping wrap mode instead.
			if (!fullCycle && (Time.time-_startTime + timeOffset) * speed >= 1 + Time.deltaTime * 2) {
				if (movementDirection == 1) {
					SendMessage("MsgOnEndOfForwardCurve", SendMessageOptions.DontRequireReceiver);
					if (waitOnForwardCurveEnd > 0) {
						yield return new WaitForSeconds (waitOnForwardCurveEnd);
					}
				}
				else if (movementDirection == -1){
					SendMessage("MsgOnEndOfBackwardCurve", SendMessageOptions.DontRequireReceiver);
					if (waitOnBackwardCurveEnd > 0) {
						yield return new WaitForSeconds (waitOnBackwardCurveEnd);
					}
				}
				movementDirection *= -1;
				// timeOffset is added to the start time here and again when evaluating, so after
				// the first leg the two cancel and later legs start in phase at curve time zero.
				_startTime = Time.time + timeOffset;
			}
			_transform.localEulerAngles = Vector3.Lerp (
				_startRotationEuler,
				_targetRotationEuler,
				_animCurve.Evaluate((Time.time-_startTime + timeOffset) * speed)
			);
			// Without this yield the infinite loop would freeze the frame.
			yield return null; // Required since this is an infinite loop.
		}
	}
	
	/// <summary>
	/// Stopping by name only works because the coroutine was started by its string name.
	/// </summary>
	private void MsgActivate(bool activate) {
		if (activate) {
			StartCoroutine("RotateBasic");
		}
		else {
			StopCoroutine("RotateBasic");
		}
	}
}
