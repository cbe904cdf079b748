/*
 * Sizes a UIButton at 16 image pixels per unit and nudges odd pixel sizes by half a pixel; a 33 by
 * 20 image gets size 2.0625 by 1.25 and offset (-0.03125, 0).
 */
using UnityEngine;

public class SetUIButtonSize : MonoBehaviour {
	
	private UIButton _button;

	public void SetSize() {
		_button = GetComponent<UIButton>();
		_button.SetSize(_button.ImageSize[0] / 16, _button.ImageSize[1] / 16);
		Vector3 offset = Vector3.zero;
		if (Mathf.FloorToInt(_button.ImageSize[0]) % 2 > 0) {
			offset.x = -.03125f;
		}
		if (Mathf.FloorToInt(_button.ImageSize[1]) % 2 > 0) {
			offset.y = .03125f;
		}
		_button.SetOffset(offset);
	}
	
}
