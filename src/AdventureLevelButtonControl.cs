/*
 * Level tile for a world's level grid. On start it reads save data to show one red marker per
 * found villager and a chest marker if the chest was found, and it labels itself with its level
 * number. It loads its level when tapped during any world's level selection. levelID and
 * levelPrefixName are hidden in the inspector and must be set before Start, since every save key
 * and the level name are built from them.
 */
using UnityEngine;

public class AdventureLevelButtonControl : MonoBehaviour
{
	[HideInInspector]
	public int levelID;

	[HideInInspector]
	public string levelPrefixName;

	public MeshRenderer[] redButton;

	public MeshRenderer chest;

	public SpriteText spriteText;

	private int _savedVillager;

	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallWorld1Levels += this.FocusWorld1;
		GuiManagerMainMenu.OnCallWorld2Levels += this.FocusWorld2;
		GuiManagerMainMenu.OnCallWorld3Levels += this.FocusWorld3;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallWorld1Levels -= this.FocusWorld1;
		GuiManagerMainMenu.OnCallWorld2Levels -= this.FocusWorld2;
		GuiManagerMainMenu.OnCallWorld3Levels -= this.FocusWorld3;
	}

	public void Start()
	{
		// Three villager flags are checked per level; with prefix World1_ and level 2 the first
		// key reads Found_World1_Level_2_Villager_0.
		for (int i = 0; i < 3; i++)
		{
			if (SaveData.GetBool("Found_" + this.levelPrefixName + "Level_" + this.levelID + "_Villager_" + i, false))
			{
				this._savedVillager++;
			}
		}
		// Markers fill from index 0 by count, not by which villager was found, so redButton needs
		// at least as many entries as found villagers, up to three.
		for (int j = 0; j < this._savedVillager; j++)
		{
			this.redButton[j].enabled = true;
		}
		if (SaveData.GetBool("FoundChest_" + this.levelPrefixName + this.levelID, false))
		{
			this.chest.enabled = true;
		}
		this.spriteText.Text = this.levelID.ToString();
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.LevelButtonDelegate);
	}

	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && (GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World1LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World2LevelSelection || GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.World3LevelSelection))
		{
			// The level name is the prefix plus the number, so World2_ and 5 give World2_5.
			MainMenuManager.Instance.LoadlLevel(this.levelPrefixName + this.levelID);
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}

	private void FocusWorld1()
	{
		// Only the first level of the matching world takes focus when that world's level panel
		// opens.
		if (this.levelPrefixName == "World1_" && this.levelID == 1)
		{
			UIGamepadManager.instance.HoverFocusTo(base.gameObject);
		}
	}

	private void FocusWorld2()
	{
		if (this.levelPrefixName == "World2_" && this.levelID == 1)
		{
			UIGamepadManager.instance.HoverFocusTo(base.gameObject);
		}
	}

	private void FocusWorld3()
	{
		if (this.levelPrefixName == "World3_" && this.levelID == 1)
		{
			UIGamepadManager.instance.HoverFocusTo(base.gameObject);
		}
	}
}
