/*
 * Sends MsgActivate true to rootObject when this renderer becomes visible to a camera, and false
 * when it becomes invisible.
 */
using UnityEngine;

public class VisibleByCamera : MonoBehaviour {
	public GameObject rootObject;
	void OnBecameVisible () {
		rootObject.SendMessage ("MsgActivate", true, SendMessageOptions.DontRequireReceiver);
	}

	void OnBecameInvisible() {
		rootObject.SendMessage ("MsgActivate", false, SendMessageOptions.DontRequireReceiver);
	}
}
