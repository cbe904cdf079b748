/*
 * Options checkbox that toggles music. The saved MuteMusic flag sets its start state, and each tap
 * in the options state flips the local flag, raises OnEnableMusic or OnDisableMusic, and updates
 * the checkmark. It also takes gamepad focus whenever the options panel is called.
 */
using System;
using UnityEngine;

public class MusicOnOffButton : MonoBehaviour
{
	public GameObject checkBoxFull;

	private bool _muteMusic;

	public static event Action OnDisableMusic;

	public static event Action OnEnableMusic;

	private void Awake()
	{
		// The checkmark shows when music is not muted; this class only reads MuteMusic here and
		// never writes it back.
		this._muteMusic = SaveData.GetBool("MuteMusic", false);
		this.checkBoxFull.GetComponent<MeshRenderer>().enabled = !this._muteMusic;
	}

	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallOptions += this.Focus;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallOptions -= this.Focus;
	}

	private void Start()
	{
		IUIObject button = base.GetComponent(typeof(IUIObject)) as IUIObject;
		button.AddInputDelegate(this.OptionsDelegate);
	}

	private void OptionsDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && GuiManagerMainMenu.Instance.menuState == GuiManagerMainMenu.MenuState.Options)
		{
			// Unmuting raises OnEnableMusic and muting raises OnDisableMusic; with no listeners,
			// only the checkmark changes.
			if (this._muteMusic)
			{
				this._muteMusic = false;
				if (MusicOnOffButton.OnEnableMusic != null)
				{
					MusicOnOffButton.OnEnableMusic();
				}
			}
			else if (!this._muteMusic)
			{
				this._muteMusic = true;
				if (MusicOnOffButton.OnDisableMusic != null)
				{
					MusicOnOffButton.OnDisableMusic();
				}
			}
			this.checkBoxFull.GetComponent<MeshRenderer>().enabled = !this._muteMusic;
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}

	private void Focus()
	{
		UIGamepadManager.instance.HoverFocusTo(base.gameObject);
	}
}
