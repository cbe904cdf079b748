/*
 * Shows "0" until OnEndOfLevel, then writes GameManager's goldCount into its SpriteText.
 */
using UnityEngine;

public class TotalCoinsScorePanel : MonoBehaviour {
	
	SpriteText _spriteText;
	
	void Awake() {
		_spriteText = GetComponent<SpriteText>();
		_spriteText.Text = "0";
	}
	
	void OnEnable() {
		GameManager.OnEndOfLevel += EndOfLevel;
	}
	
	void OnDisable() {
		GameManager.OnEndOfLevel -= EndOfLevel;
	}
	
	void EndOfLevel() {
		_spriteText.Text = GameManager.Instance.goldCount.ToString();
	}
	
}
