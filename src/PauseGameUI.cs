/*
 * Pause screen with resume, replay and go-home buttons that each fire a UI event, plus a label
 * showing the current game's money. A banner ad is shown when the screen becomes ready and removed
 * when it hides.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PauseGameUI : UIBase
{
	public Button _ResumeButton;
	public Button _ReplayButton;
	public Button _GoHomeButton;
	public Button _ShareButton;
	public Image _SnapShotImage;

	public Text _MoneyText;

	protected override void BindUIComponents ()
	{
		base.BindUIComponents ();
		UIUtils.BindButtonWithEvent (_ResumeButton, UIEvents.EVENT_RESUME, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent(_GoHomeButton, UIEvents.EVENT_GO_HOME_ON_PAUSE, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent(_ReplayButton, UIEvents.EVENT_REPLAY_ON_PAUSE, SoundEnum.UI_DEFAULT_CLICK_01);
	}
	
	public override void StaticBindUIComponents ()
	{
		base.StaticBindUIComponents ();

		// Keeps a type name already set by the base class or the Inspector and uses UI_PAUSE_GAME
		// only when that name is empty.
		if (_UIType.Length <= 0)
		{
			_UIType = "UI_PAUSE_GAME";
		}

		_GoHomeButton = this.GetComponentInChildrenByName<Button> ("GoHomeButton");
		_ResumeButton = this.GetComponentInChildrenByName<Button> ("ResumeButton");

		_ReplayButton = this.GetComponentInChildrenByName<Button> ("ReplayButton");
		_MoneyText = this.GetComponentInChildrenByName<Text> ("MoneyText");
	}

	protected override void UpdateData ()
	{
		base.UpdateData ();
		// Reads the money fresh on every refresh, so the label matches the game at the moment of
		// pausing.
		_MoneyText.text = GameCounter.CurrentGame.CurrentMoney.ToString ();
	}

	protected override void onShowReady ()
	{
		base.onShowReady ();
		AdsManager.ShowBanner ();
	}

	protected override void onHideReady ()
	{
		base.onHideReady ();
		AdsManager.RemoveBanner ();
	}
}
