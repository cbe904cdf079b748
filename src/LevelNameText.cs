/*
 * Sets its SpriteText once in Awake from GameManager's level id, for example "- LEVEL  3 -".
 */
using UnityEngine;

public class LevelNameText : MonoBehaviour 
{
	void Awake()
	{
		SpriteText _spriteText = GetComponent<SpriteText>();
		_spriteText.Text = "- LEVEL  " + UnitySingleton<GameManager>.Instance.levelID.ToString() + " -";
	}
}
