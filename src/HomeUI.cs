/*
 * Home screen that binds the play, shop, ranking, sound, leaderboard and replay-service buttons.
 * Play and shop fire UI events directly, while ranking and sound go through handlers that fire
 * events on ZALVINORControlCenter, with the sound toggle passing its new value. UpdateData shows
 * the app version and syncs the sound toggle with GameConfigs.EnableSound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HomeUI : UIBase
{
	public Button _PlayButton;
	public Button _SettingsButton;
	public Button _RankingButton;
	public Button _ShopButton;
	public ToggleButton _SoundButton;

	public Button _NoAdsButton;
	public Button _RestoreButton;

	public Button _GameCenterButton;
	public Button _MessageButton;
	public Text _VersionText;

	public override void StaticBindUIComponents()
	{
		base.StaticBindUIComponents();
		_UIType = "UI_HOME";
		_PlayButton = this.GetComponentInChildrenByName<Button> ("PlayButton");
		_RankingButton = this.GetComponentInChildrenByName<Button> ("RankingButton");
		_ShopButton = this.GetComponentInChildrenByName<Button> ("ShopButton");
		_SoundButton = this.GetComponentInChildrenByName<ToggleButton> ("SoundButton");
		_VersionText = this.GetComponentInChildrenByName<Text> ("VersionText");

		_GameCenterButton = this.GetComponentInChildrenByName<Button> ("GameCenterButton");
		_MessageButton = this.GetComponentInChildrenByName<Button> ("MessageCenterButton");
	}

	protected override void BindUIComponents ()
	{
		base.BindUIComponents ();
		UIUtils.BindButtonWithEvent (_PlayButton, UIEvents.EVENT_GAME_MODE, SoundEnum.UI_PLAY_GAME_02);
		UIUtils.BindButtonWithEvent (_ShopButton, UIEvents.EVENT_SHOP, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonEvent (_RankingButton, onRank, SoundEnum.UI_DEFAULT_CLICK_01);

		UIUtils.BindToggleEvent (_SoundButton, onToggleSound, SoundEnum.UI_DEFAULT_CLICK_01);

		UIUtils.BindButtonEvent (_GameCenterButton, onGameCenter, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonEvent (_MessageButton, onMessageCenter, SoundEnum.UI_DEFAULT_CLICK_01);

		// The replay-service button only works on mobile, so it is hidden elsewhere.
		if (!Application.isMobilePlatform) {
			this._MessageButton.gameObject.SetActive(false);
		}
	}

	protected override void onShowReady ()
	{
		base.onShowReady ();

		// The leaderboard button is hidden here and again in every UpdateData, so it ends up
		// inactive whichever of the two runs last.
		this._GameCenterButton.gameObject.SetActive (false);
	}

	protected override void UpdateData ()
	{
		base.UpdateData ();
		// Application.version is the build version set in the project, shown with a "version:"
		// prefix.
		_VersionText.text = string.Format ("version:{0}", UnityEngine.Application.version);
		_SoundButton.isOn = GameConfigs.EnableSound;
		this._GameCenterButton.gameObject.SetActive (false);
	}

	void onToggleSound (bool v)
	{
		// The toggle's new state is the event body, so listeners receive true when sound is
		// switched on.
		ZALVINORControlCenter.Instance.FireEvent (UIEvents.EVENT_SOUND_TOGGLE, v);
	}

	void onRank()
	{
		ZALVINORControlCenter.Instance.FireEvent (UIEvents.EVENT_RANKING);
	}

	void onGameCenter ()
	{
		AppleGameCenter.ShowLeaderBoardUI ();
	}

	/// <summary>
	/// Opens the replay service's own screen.
	/// </summary>
	void onMessageCenter ()
	{
		ReplayService.Instance.ShowService ();
	}
}
