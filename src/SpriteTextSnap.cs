/*
 * Moves the text right by half a pixel when half its width is not a multiple of 0.0625; for
 * example, width 1.0625 leaves 0.03125 and shifts.
 */
using UnityEngine;

public class SpriteTextSnap : MonoBehaviour {
	
	void Start () {
		SpriteText spriteText = GetComponent<SpriteText>();
		float w = spriteText.GetWidth(spriteText.Text);
		float offset = (w / 2f) % .0625f; 
		if (offset > 0) {
			transform.localPosition += new Vector3(0.03125f,0,0);
		}
	}
	
}
