// Stand-in for EZ GUI's pointer input types and control interfaces (EZ GUI is not here).
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	public bool active;
	public RaycastHit hitInfo;

	public void Reset(int id) {
		evt = INPUT_EVENT.NO_CHANGE;
		active = false;
		hitInfo = new RaycastHit();
	}
}

public interface IUIObject {
	GameObject gameObject { get; }
	Transform transform { get; }
	void AddInputDelegate(EZInputDelegate del);
	void OnInput(POINTER_INFO ptr);
}

public interface IUIListObject : IUIObject {
}

public class EZAnimation {
	public enum EASING_TYPE { Linear }
}
