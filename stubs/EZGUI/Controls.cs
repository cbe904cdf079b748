// Stand-in for EZ GUI's controls: buttons, list items, sprite text, scroll list (EZ GUI is not here).
using System;
using UnityEngine;

public abstract class AutoSpriteControlBase : MonoBehaviour, IUIObject {
	[NonSerialized] EZInputDelegate inputDelegate;

	public void AddInputDelegate(EZInputDelegate del) {
		inputDelegate += del;
	}

	// Calls the input delegates in the order they were added, as a pointer event on the control would.
	public virtual void OnInput(POINTER_INFO ptr) {
		if (inputDelegate != null) inputDelegate(ref ptr);
	}
}

public class UIButton : AutoSpriteControlBase {
	public enum CONTROL_STATE { OVER, ACTIVE }

	public Color Color = Color.white;
	public Vector2 ImageSize;
	public AudioSource soundOnClick;
	public bool repeat;
	internal float width, height;
	internal Vector3 offset;
	internal CONTROL_STATE state;

	public void SetSize(float w, float h) {
		width = w;
		height = h;
	}

	public void SetOffset(Vector3 o) {
		offset = o;
	}

	public void SetControlState(CONTROL_STATE s) {
		state = s;
	}

	public override void OnInput(POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && soundOnClick != null) soundOnClick.PlayOneShot(soundOnClick.clip);
		base.OnInput(ptr);
	}
}

public class UIListButton : UIButton, IUIListObject {
}

// A list button that knows its place in its UIScrollList.
public class UIListItem : UIListButton {
	public int Index;
}

public class SpriteText : MonoBehaviour {
	public string Text = "";
	public Color Color = Color.white;

	// Plain width: half a unit per character.
	public float GetWidth(string text) {
		return text.Length * 0.5f;
	}
}

public class UIScrollList : MonoBehaviour {
	public enum ORIENTATION { HORIZONTAL, VERTICAL }

	public ORIENTATION orientation;

	// The items are the UIListItem children, found by their Index.
	public IUIListObject GetItem(int index) {
		foreach (UIListItem item in GetComponentsInChildren<UIListItem>()) {
			if (item.Index == index) return item;
		}
		return null;
	}

	public void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing) {
	}
}

[Serializable]
public class EZCameraSettings {
	public Camera camera;
}

public class UIManager : MonoBehaviour {
	static UIManager current;

	public bool blockInput;
	public Camera rayCamera;
	public EZCameraSettings[] uiCameras = { new EZCameraSettings() };

	public static UIManager instance {
		get {
			if (current == null) current = (UIManager)FindObjectOfType(typeof(UIManager));
			return current;
		}
	}
}
