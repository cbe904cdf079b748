/*
 * Flashing notification icon that blinks while the saved gold is at least 1500 and fewer cards are
 * owned than the total, and is hidden otherwise. It rechecks save data on wake, when the opening
 * panel is called and when a card is acquired. It stops blinking when the options, card selection
 * or game type selection panels are called.
 */
using System.Collections;
using UnityEngine;

public class CardsIconNotification : MonoBehaviour
{
	private int _currentGold;

	private bool _doAnimate;

	private MeshRenderer _meshrenderer;

	/// <summary>
	/// Compared with the saved CurrentCardCount; once that count reaches 10 the icon no longer
	/// starts flashing.
	/// </summary>
	private int _totalCardCount = 10;

	private void Awake()
	{
		this._meshrenderer = base.GetComponent<MeshRenderer>();
		this.CheckNotificationState();
	}

	private void OnEnable()
	{
		GuiManagerMainMenu.OnCallOptions += this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallCardSelection += this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallGameTypeSelection += this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallOpening += this.EnableFlashAnimation;
		CardBigControl.OnAcquiredCard += this.CardAcquired;
	}

	private void OnDisable()
	{
		GuiManagerMainMenu.OnCallOptions -= this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallCardSelection -= this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallGameTypeSelection -= this.DisableFlashAnimation;
		GuiManagerMainMenu.OnCallOpening -= this.EnableFlashAnimation;
		CardBigControl.OnAcquiredCard -= this.CardAcquired;
	}

	private IEnumerator FlashNotificationIcon()
	{
		// Each cycle hides the icon for 0.15 s and then shows it for 0.35 s, a 0.5 s period, for
		// as long as _doAnimate stays true.
		while (this._doAnimate)
		{
			this._meshrenderer.enabled = false;
			yield return new WaitForSeconds(0.15f);
			this._meshrenderer.enabled = true;
			yield return new WaitForSeconds(0.35f);
		}
	}

	private void CheckNotificationState()
	{
		this._currentGold = SaveData.GetInt("SavedGoldCount", 0);
		if (this._currentGold >= 1500 && SaveData.GetInt("CurrentCardCount", 0) < this._totalCardCount)
		{
			this._doAnimate = true;
			// Started by name so StopCoroutine with the same string can stop it; a running flash is
			// stopped first so only one runs.
			base.StopCoroutine("FlashNotificationIcon");
			base.StartCoroutine("FlashNotificationIcon");
		}
		else
		{
			// This covers the case where the icon is not eligible; it stays hidden until a later
			// check finds it eligible and the coroutine shows it again.
			this._meshrenderer.enabled = false;
		}
	}

	private void DisableFlashAnimation()
	{
		this._doAnimate = false;
		base.StopCoroutine("FlashNotificationIcon");
	}

	private void EnableFlashAnimation()
	{
		this.CheckNotificationState();
	}

	private void CardAcquired(int cardID)
	{
		this.CheckNotificationState();
	}
}
