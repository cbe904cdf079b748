/*
 * Shows the TimeLevelManager timer as seconds with a '' suffix, rewriting it each frame from
 * timeCounter; when the level ends, it writes currentTime instead.
 */
using UnityEngine;

public class ChallengeModeCounter : MonoBehaviour {
	private SpriteText _spriteText;
	
	private void Awake() {
		_spriteText = GetComponent<SpriteText> ();
		_spriteText.Text = UnitySingleton<TimeLevelManager>.Instance.timeCounter.ToString();
	}
	
	private void OnEnable() {
		GameManager.OnEndOfLevel += EndOfLevel;
	}
	
	private void OnDisable() {
		GameManager.OnEndOfLevel -= EndOfLevel;
	}
	
	private void Update() {
		// Floor cuts the value to two decimals without rounding up; for example, 12.349 becomes
		// 1234 / 100 = 12.34.
		_spriteText.Text = (Mathf.Floor(UnitySingleton<TimeLevelManager>.Instance.timeCounter*100)/100.0f).ToString() + "''";
	}
	
	private void EndOfLevel() {
		_spriteText.Text = (Mathf.Floor(UnitySingleton<TimeLevelManager>.Instance.currentTime*100)/100.0f).ToString() + "''";
	}
}
