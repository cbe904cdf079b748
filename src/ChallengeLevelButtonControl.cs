/*
 * Challenge level tile that shows one yellow marker per stopwatch achieved in its level's save
 * data. It loads its level when tapped during challenge level selection, and the level 1 tile
 * takes gamepad focus when the challenge levels panel opens.
 */
using UnityEngine;

public class ChallengeLevelButtonControl : MonoBehaviour
{
	[HideInInspector]
	public int levelID;

	public MeshRenderer[] yellowButton;

	private int _stopwatchCount;

	private string levelPrefixName = "TimeLevel_";

	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallChallengeLevels += this.Focus;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallChallengeLevels -= this.Focus;
	}

	public void Start()
	{
		// Three flags are checked; for levelID 4 the first key reads
		// TimeLevel_4Achieved_0_StopwatchCount.
		for (int i = 0; i < 3; i++)
		{
			if (SaveData.GetBool(this.levelPrefixName + this.levelID + "Achieved_" + i + "_StopwatchCount", false))
			{
				this._stopwatchCount++;
			}
		}
		// Markers fill from index 0 by count, so yellowButton needs as many entries as there are
		// achieved stopwatches.
		for (int j = 0; j < this._stopwatchCount; j++)
		{
			this.yellowButton[j].enabled = true;
		}
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.LevelButtonDelegate);
	}

	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.ChallengeLevelSelection)
		{
			MainMenuManager.Instance.LoadlLevel(this.levelPrefixName + this.levelID);
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}

	private void Focus()
	{
		if (this.levelID == 1)
		{
			UIGamepadManager.instance.HoverFocusTo(base.gameObject);
		}
	}
}
