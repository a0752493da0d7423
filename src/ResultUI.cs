/*
 * End-of-game screen showing score, best score, money and a new-record mark, with go-home, replay
 * and share buttons, a coin reward that a video ad can raise, and a playback panel for the
 * recorded session. On show it stops an active recording, captures the main camera's next rendered
 * frame as the playback thumbnail, and decides whether to play an ad. AdsMark.Counter counts
 * result screens and is reset whenever an ad is played here. A delayed check one second after show
 * decides again whether the video reward button appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ResultUI : UIBase
{
	public Button _GoHomeButton;
	public Button _ReplayButton;
	public Button _ShareButton;

	public Image _NewRecordMark;
	public Text _ScoreText;
	public Text _BestScoreText;
	public Text _MoneyText;

	public Button _AppStoreButton;
	public Button _GooglePlayButton;

	[Header("金币奖励")]
	public GameObject _RewardPanel;
	public Text _CoinRewardText;
	public Button _MoreCoinRewardByAdsButton;

	public Image _RewardWithAdsBorder;
	public Image _RewardWithoutAdsBorder;

	[Header("录像回放")]
	public GameObject _PlaybackPanel;
	public Button _PlaybackButton;
	public Image _PlaybackCover;

	/// <summary>
	/// Set in onShowReady and cleared after one capture, so only one screenshot is taken per show.
	/// </summary>
	bool _updateScreenshot;

	public override void StaticBindUIComponents ()
	{
		base.StaticBindUIComponents ();
		_UIType = "UI_RESULT";
		_GoHomeButton = this.GetComponentInChildrenByName<Button> ("GoHomeButton");
		_ReplayButton = this.GetComponentInChildrenByName<Button> ("ReplayButton");
		_ShareButton = this.GetComponentInChildrenByName<Button> ("ShareButton");

		_NewRecordMark = this.GetComponentInChildrenByName<Image> ("NewRecordMark");
		_ScoreText = this.GetComponentInChildrenByName<Text> ("ScoreText");
		_BestScoreText = this.GetComponentInChildrenByName<Text> ("BestScoreText");
		_MoneyText = this.GetComponentInChildrenByName<Text> ("MoneyText");

		//Reward
		_CoinRewardText = this.GetComponentInChildrenByName<Text> ("CoinText");
		_MoreCoinRewardByAdsButton = this.GetComponentInChildrenByName<Button> ("MoreCoinByAdsButton");

		//Playback
		_PlaybackButton = this.GetComponentInChildrenByName<Button> ("PlaybackButton");
		_PlaybackCover = this.GetComponentInChildrenByName<Image> ("Thumbnail");
	}

	protected override void BindUIComponents ()
	{
		base.BindUIComponents ();
		UIUtils.BindButtonWithEvent (_GoHomeButton, UIEvents.EVENT_GO_HOME, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent (_ReplayButton, UIEvents.EVENT_REPLAY, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent (_ShareButton, UIEvents.EVENT_SHARE, SoundEnum.UI_DEFAULT_CLICK_01);

		this._AppStoreButton.gameObject.SetActive(false);
		this._GooglePlayButton.gameObject.SetActive (false);

		//Reward
		UIUtils.BindButtonEvent (_MoreCoinRewardByAdsButton, onAdsForCoin, SoundEnum.UI_DEFAULT_CLICK_01);

		//Playback
		UIUtils.BindButtonEvent (_PlaybackButton, onPlayback, SoundEnum.UI_DEFAULT_CLICK_01);
	}

	protected override void UpdateData ()
	{
		base.UpdateData ();
		bool isNewRecord = GameCounter.CurrentGame.NewRecord;

		this._ScoreText.text = GameCounter.CurrentGame.Score.ToString();
		this._BestScoreText.text = GameApplication.Instance.CurrentAccount.BestScore.ToString();

		this._NewRecordMark.gameObject.SetActive (isNewRecord);
		this._MoneyText.text = GameCounter.CurrentGame.CurrentMoney.ToString ();

		// The base reward equals the score, e.g. a score of 37 shows "+37 Coins".
		this._CoinRewardText.text = string.Format ("+{0} Coins", GameCounter.CurrentGame.Score);

		setAdsAvailable (false);
		setAdsAvailable (AdsManager.IsVideoAdsReady());

		this._PlaybackPanel.SetActive (ReplayService.Instance.IsSupported);
		if(ReplayService.Instance.IsSupported) {
		} else {
			this._PlaybackPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Camera.onPostRender fires for every camera, so the check limits capture to the main camera.
	/// The full-screen texture becomes a centred sprite at 10 pixels per unit, and the handler
	/// unsubscribes itself after one capture.
	/// </summary>
	void OnPostRenderCallback(Camera cam) {
		if (_updateScreenshot && cam == Camera.main) {
			var texture = IxvoLor.Tools.CaptureScreenshot2(new Rect(0, 0, Screen.width, Screen.height), false);
			var rect = new Rect ();
			rect.width = Screen.width;
			rect.height = Screen.height;
			_PlaybackCover.sprite = Sprite.Create (texture, rect, Vector2.one * 0.5f, 10.0f);
			_PlaybackCover.SetNativeSize ();
			_updateScreenshot = false;
			Camera.onPostRender -= OnPostRenderCallback;
		}
	}

	protected override void onShowReady ()
	{
		base.onShowReady ();
		// Subscribing before setting the flag arms a one-shot capture of the next main-camera
		// frame.
		Camera.onPostRender += OnPostRenderCallback;
		_updateScreenshot = true;

		if (ReplayService.Instance.IsRecording && ReplayService.Instance.IsSupported) {
			ReplayService.Instance.StopRecord();
		}

		AdsMark.Counter++;

		// A rewarded ad is tried when the game asks for one and either ad kind is ready; it
		// prefers a video and falls back to an interstitial.
		bool tryPlayVideoAds = GameCounter.CurrentGame.ShouldPlayRewardedAds && (AdsManager.IsVideoAdsReady () || AdsManager.IsInterstitialReady ());

		// Otherwise an ad plays only once Counter exceeds 5, that is, after several result screens
		// with no ad; both branches reset the counter.
		bool tryPlayInterstitial = (AdsManager.IsInterstitialReady() && AdsMark.Counter > 5);

		if (tryPlayVideoAds) {
			if (AdsManager.IsVideoAdsReady ()) {
				AdsManager.ShowVideoAds ();
			} else if(AdsManager.IsInterstitialReady()){
				AdsManager.ShowInterstitial();
			}

			AdsMark.ResetCounter();
		} else if(tryPlayInterstitial) {
			if(AdsManager.IsVideoAdsReady()) {
				AdsManager.ShowVideoAds();
			} else {
				AdsManager.ShowInterstitial();
			}

			AdsMark.ResetCounter();
		}

		// Video readiness is checked again one second after show, and the reward button is updated
		// to match.
		this.StartCoroutineDelay (delegate {
			setAdsAvailable(AdsManager.IsVideoAdsReady());
		}, 1.0f, true);
	}

	void setAdsAvailable(bool v)
	{
		// Shows either the ad button with its border or the plain border, never both.
		this._MoreCoinRewardByAdsButton.gameObject.SetActive (v);
		this._RewardWithAdsBorder.gameObject.SetActive (v);
		this._RewardWithoutAdsBorder.gameObject.SetActive (!v);
	}

	void onAdsForCoin()
	{
		// Only when a video is ready: it shows the video and, through a zero-delay call, adds the
		// score once more to the inventory, saves it, shows twice the score as the reward and
		// hides the ad button. Example: a score of 37 shows "+74 Coins" and adds 37 coins.
		if (AdsManager.IsVideoAdsReady()) {
			AdsManager.ShowVideoAds();
			this.StartCoroutineDelay (delegate {
				_CoinRewardText.text = string.Format("+{0} Coins", GameCounter.CurrentGame.Score * 2);
				GameApplication.Instance.CurrentAccount.Inventory.AddMoney (GameCounter.CurrentGame.Score);
				GameApplication.Instance.CurrentAccount.SaveInventory (true);
				this._MoneyText.text = GameCounter.CurrentGame.CurrentMoney.ToString();
				setAdsAvailable(false);
			}, 0f, false);
		}
	}

	void onPlayback()
	{
		if (!ReplayService.Instance.IsRecording) {
			ReplayService.Instance.StopRecord ();
		}
		ReplayService.Instance.Preview ();
	}
}
