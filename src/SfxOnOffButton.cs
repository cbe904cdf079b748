/*
 * Options checkbox for sound effects. The saved MuteSfx flag sets its start state, and each tap in
 * the options state flips it, raises OnEnableSfx or OnDisableSfx, and updates the checkmark.
 */
using System;
using UnityEngine;

public class SfxOnOffButton : MonoBehaviour
{
	public GameObject checkBoxFull;

	/// <summary>
	/// True means muted, matching MuteSfx; the checkmark shows the inverse, and this class never
	/// writes the flag back.
	/// </summary>
	private bool _sfxState;

	public static event Action OnDisableSfx;

	public static event Action OnEnableSfx;

	private void Awake()
	{
		this._sfxState = SaveData.GetBool("MuteSfx", false);
		this.checkBoxFull.GetComponent<MeshRenderer>().enabled = !this._sfxState;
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
			// Each tap flips the flag: true becomes false and raises OnEnableSfx, while false
			// becomes true and raises OnDisableSfx.
			if (this._sfxState)
			{
				this._sfxState = false;
				if (SfxOnOffButton.OnEnableSfx != null)
				{
					SfxOnOffButton.OnEnableSfx();
				}
			}
			else if (!this._sfxState)
			{
				this._sfxState = true;
				if (SfxOnOffButton.OnDisableSfx != null)
				{
					SfxOnOffButton.OnDisableSfx();
				}
			}
			this.checkBoxFull.GetComponent<MeshRenderer>().enabled = !this._sfxState;
			if (MainMenuManager.Instance.sfxButton != null)
			{
				AudioManager.Instance.PlayOneShot(MainMenuManager.Instance.sfxButton, 1f);
			}
		}
	}
}
