/*
 * Writes "Level " and the level ID into its SpriteText, so level 7 shows "Level 7".
 */
using UnityEngine;

public class ScoreLevelName : MonoBehaviour {
	
	void Awake() {
		SpriteText spriteText = GetComponent<SpriteText>();
		spriteText.Text = "Level " + GameManager.Instance.levelID;
	}
	
}
