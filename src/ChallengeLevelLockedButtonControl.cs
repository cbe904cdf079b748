/*
 * Locked challenge tile. When tapped during challenge level selection it opens the challenge
 * warning panel, sends its target value to any OnCallWarningPanel listener, and plays the error
 * sound if one is set.
 */
using System;
using UnityEngine;

public class ChallengeLevelLockedButtonControl : MonoBehaviour
{
	[HideInInspector]
	public int levelID;

	private int _targetValueMultiplier = 10;

	public static event Action<int> OnCallWarningPanel;

	/// <summary>
	/// Ten per level after the first: levelID 1 gives 0 and levelID 4 gives 30.
	/// </summary>
	public int targetValue
	{
		get
		{
			return this._targetValueMultiplier * (this.levelID - 1);
		}
	}

	public void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.LevelButtonDelegate);
	}

	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.ChallengeLevelSelection)
		{
			GuiManagerMainMenu.Instance.OnCallChallengeWarningPanel();
			if (ChallengeLevelLockedButtonControl.OnCallWarningPanel != null)
			{
				ChallengeLevelLockedButtonControl.OnCallWarningPanel(this.targetValue);
			}
			if (MainMenuManager.Instance.sfxButtonError != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButtonError, 1f);
			}
		}
	}
}
