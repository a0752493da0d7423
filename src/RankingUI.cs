/*
 * Shows the current account's lifetime statistics (coin, shadow killer, boss, shadow and killed
 * counts) from CurrentAccount.History, with a close button bound through the base class. A banner
 * ad is shown while the screen is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SocialPlatforms;
using GameCenter.Models;

using IxvoLor;

public class RankingUI : UIBase
{
	public Button _CloseButton;
	public Text _CoinText;
	public Text _ShadowKillerText;
	public Text _BossText;
	public Text _ShadowText;
	public Text _KilledText;

	public override void StaticBindUIComponents()
	{
		base.StaticBindUIComponents();

		// An empty name or the base UNKNOWN_TYPE default is replaced with UI_RANKING; any other
		// preset name is kept.
		if (_UIType.Length <= 0 || _UIType == UNKNOWN_TYPE)
		{
			_UIType = "UI_RANKING";
		}

		_CloseButton = this.GetComponentInChildrenByName<Button> ("CloseButton");
		_CoinText = this.GetComponentInChildrenByName<Text> ("CoinText");
		_ShadowKillerText = this.GetComponentInChildrenByName<Text> ("ShadowKillerText");
		_BossText = this.GetComponentInChildrenByName<Text> ("BossText");
		_ShadowText = this.GetComponentInChildrenByName<Text> ("ShadowText");
		_KilledText = this.GetComponentInChildrenByName<Text> ("KilledText");
	}

	protected override void BindUIComponents ()
	{
		base.BindUIComponents ();
		this.bindCloseButton (_CloseButton, SoundEnum.UI_DEFAULT_CLICK_01);
	}
	#region override methods

	protected override void UpdateData ()
	{
		base.UpdateData ();

		// Values are read from the account history on each UpdateData, so reopening the screen
		// shows the latest counts.
		_CoinText.text = GameApplication.Instance.CurrentAccount.History.Coin.ToString ();
		_ShadowKillerText.text = GameApplication.Instance.CurrentAccount.History.ShadowKiller.ToString();
		_BossText.text = GameApplication.Instance.CurrentAccount.History.Boss.ToString();
		_ShadowText.text = GameApplication.Instance.CurrentAccount.History.Shadow.ToString();
		_KilledText.text = GameApplication.Instance.CurrentAccount.History.Killed.ToString();
	}

	protected override void onShowReady ()
	{
		base.onShowReady ();
		// The banner is paired with its removal in onHideReady.
		AdsManager.ShowBanner ();
	}

	protected override void onHideReady ()
	{
		base.onHideReady ();
		AdsManager.RemoveBanner ();
	}

	#endregion //override methods
}
