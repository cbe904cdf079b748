/*
 * Boss level tile that loads its level when tapped during any world's level selection and plays
 * the button sound if one is set.
 */
using UnityEngine;

public class BossLevelButton : MonoBehaviour
{
	[HideInInspector]
	public int levelID;

	/// <summary>
	/// The prefix is fixed, so levelID 2 loads the level named BossLevel_2; levelID is set from
	/// outside before the tile is tapped.
	/// </summary>
	private string levelPrefixName = "BossLevel_";

	public void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.LevelButtonDelegate);
	}

	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World1LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World2LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World3LevelSelection))
		{
			MainMenuManager.Instance.LoadlLevel(this.levelPrefixName + this.levelID);
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
