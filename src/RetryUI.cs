/*
 * Shows the continue-after-loss dialog: it reads the retry price from config and the player's
 * current money, and enables the ad-retry button only when the current game allows it. A retry
 * press that the game does not allow shakes the button; an allowed one plays a click and fires a
 * named event for other code to handle. A banner ad is shown while the dialog is up and removed
 * when it hides. While the dialog listens, money changes refresh the money label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DG.Tweening;


public class RetryUI : UIBase
{
	public Button _CloseButton = null;
	public Button _MoneyRetryButton = null;
	public Button _AdsRetryButton = null;
	public Text _RetryPrice = null;
	public Text _MoneyText = null;

	/// <summary>
	/// Looks the controls up by child name, so these names must match the children of the prefab.
	/// </summary>
	public override void StaticBindUIComponents()
	{
		base.StaticBindUIComponents();

		_UIType = "UI_RETRY";

		_CloseButton = this.GetComponentInChildrenByName<Button>("CloseButton");
		_AdsRetryButton = this.GetComponentInChildrenByName<Button>("RetryByAdsButton");
		_MoneyRetryButton = this.GetComponentInChildrenByName<Button>("RetryByMoneyButton");
		_RetryPrice = this.GetComponentInChildrenByName<Text>("PriceText");
		_MoneyText = this.GetComponentInChildrenByName<Text>("MoneyText");
	}

	protected override void BindUIComponents()
	{
		base.BindUIComponents();

		UIUtils.BindButtonEvent(_CloseButton, onNoRetry, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonEvent(_AdsRetryButton, onAdsRetry);
		UIUtils.BindButtonEvent(_MoneyRetryButton, onMoneyRetry);
	}

	protected override void UpdateData()
	{
		base.UpdateData();

		_RetryPrice.text = DataConfig.Instance._RetryPrice.ToString();
		_MoneyText.text = GameCounter.CurrentGame.CurrentMoney.ToString();

		// Only the ad button is disabled; the money button stays clickable so that onMoneyRetry
		// can shake it when the player cannot pay.
		_AdsRetryButton.interactable = GameCounter.CurrentGame.CanRetryByAds;
	}

	protected override void onShowReady()
	{
		base.onShowReady();
		AdsManager.ShowBanner();
	}

	protected override void onHideReady()
	{
		base.onHideReady();
		AdsManager.RemoveBanner();
	}

	private void onNoRetry()
	{
		ZALVINORControlCenter.Instance.FireEvent(UIEvents.EVENT_NO_RETRY);
	}

	private void onMoneyRetry()
	{
		if (GameCounter.CurrentGame.CanRetryByMoney == false)
		{
			// SetUpdate with true runs the shake on unscaled time, so it still plays while the
			// game is paused through Time.timeScale.
			_MoneyRetryButton.transform
			  .DOShakePosition(0.5f, Vector3.right * 20, 10, 90, false)
			.SetUpdate(UpdateType.Normal, true)
				;

			return;
		}

		AudioController.Instance.PlaySound(SoundEnum.UI_DEFAULT_CLICK_01);

		// No money is spent here; the listener for this event carries out the retry.
		ZALVINORControlCenter.Instance.FireEvent(UIEvents.EVENT_RETRY_BY_MONEY);
	}


	private void onAdsRetry()
	{
		if (GameCounter.CurrentGame.CanRetryByAds == false)
		{
			_AdsRetryButton.transform
			  .DOShakePosition(0.5f, Vector3.right * 20, 10, 90, false)
			.SetUpdate(UpdateType.Normal, true)
				;

			return;
		}

		AudioController.Instance.PlaySound(SoundEnum.UI_DEFAULT_CLICK_01);

		ZALVINORControlCenter.Instance.FireEvent(UIEvents.EVENT_RETRY_BY_ADS);
	}

	#region Events

	//----------------------------------------------------------------------
	// Events
	//----------------------------------------------------------------------

	protected override void addEventsToList()
	{
		base.addEventsToList();

		addInterestedEvent(InventoryData.EVENT_MONEY_CHANGE);
	}

	public override bool OnEvent(IGIIEvent zalvinorEvent)
	{
		bool handled = true;

		switch (zalvinorEvent.Name)
		{
		case InventoryData.EVENT_MONEY_CHANGE:
			_MoneyText.text = GameCounter.CurrentGame.CurrentMoney.ToString();
			break;

		default:
			handled = base.OnEvent(zalvinorEvent);
			break;
		}

		return handled;
	}

	#endregion
}
