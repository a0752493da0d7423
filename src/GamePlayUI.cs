/*
 * Drives the in-game overlay. It shows the running score, pauses and resumes the active GameScene
 * through a play toggle, and lets the player start, pause and resume screen recording through a
 * record toggle. StaticBindUIComponents finds child widgets by name, BindUIComponents then wires
 * their clicks to handlers or UI events, and UpdateData refreshes the score and the recording
 * label. Score changes arrive as GameCounter.EVENT_SCORE_UPDATED events, registered in
 * addEventsToList and handled in OnEvent. Recording progress is kept in _recording, and a looping
 * DOTween sequence blinks the recording mark while recording is active.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class GamePlayUI : UIBase
{
	/// <summary>
	/// Animator state names played on _PauseAnimator; they must match state names in its controller
	/// or PlayAnimation will not find them.
	/// </summary>
	private const string ANI_STATE_PAUSE = "Pause";
	private const string ANI_STATE_RESUME = "Resume";

	public UnityEngine.UI.Text _ScoreText;

	public Animator _PauseAnimator;
	public ToggleButton _PlayToggle;
	public Button _ReplayButton;
	public Button _GoHomeButton;
	public ToggleButton _RecordToggle;
	public Text _RecordText;

	/// <summary>
	/// Starts at NONE and becomes BEGIN on the first toggle-on, then moves between BEGIN and PAUSE;
	/// onRecordStateChange ignores toggles that do not fit the current state.
	/// </summary>
	RECORDING_STATE _recording = RECORDING_STATE.NONE;

	/// <summary>
	/// Built lazily by showManualRecordState on its first call and reused afterwards, so the blink
	/// loop is created once per UI instance.
	/// </summary>
	Sequence _recordStateAction;

	enum RECORDING_STATE
	{
		NONE,
		BEGIN,
		PAUSE,
		DONE,
	}

	protected override void BindUIComponents ()
	{
		base.BindUIComponents ();
		UIUtils.BindToggleEvent (_PlayToggle, onPlayStateChange, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent (_GoHomeButton, UIEvents.EVENT_GO_HOME_ON_PAUSE, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindButtonWithEvent(_ReplayButton, UIEvents.EVENT_REPLAY_ON_PAUSE, SoundEnum.UI_DEFAULT_CLICK_01);
		UIUtils.BindToggleEvent (_RecordToggle, onRecordStateChange, SoundEnum.UI_DEFAULT_CLICK_01);

		// Recording is enabled only when the service reports it is both supported and ready; on
		// non-mobile platforms the next check turns it off regardless.
		enableRecording (ReplayService.Instance.IsSupported && ReplayService.Instance.IsReady);

		if (!Application.isMobilePlatform) {
			enableRecording(false);
		}
	}

	protected override void UpdateData ()
	{
		base.UpdateData ();
		// Reads the score directly so the label is correct as soon as the screen shows, before any
		// score event arrives.
		onScoreUpdate (GameCounter.CurrentGame.Score);

		if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			_RecordText.text = "录像中, 请微笑 ...";
		} else {
			_RecordText.text = "REC";
		}
	}

	void onPlayStateChange (bool playable)
	{
		// Toggle on means play: the resume animation runs first and the scene resumes only in its
		// completion callback. Toggle off pauses at once, saving the record state before pausing
		// the game, and only then plays the pause animation.
		if (playable) {
			this.PlayAnimation (_PauseAnimator, ANI_STATE_RESUME, delegate () {
				Debug.Log("Resume Game Done");
				(GameApplication.Instance.ActiveScene as GameScene).ResumeGame();
				(GameApplication.Instance.ActiveScene as GameScene).ResumeSaveRecordState();
			});
		} else {
			Debug.Log("Pause Game");
			(GameApplication.Instance.ActiveScene as GameScene).SaveRecordStateAndPause();
			(GameApplication.Instance.ActiveScene as GameScene).PauseGame(true);
			this.PlayAnimation (_PauseAnimator, ANI_STATE_PAUSE, delegate () {
				Debug.Log("Pause Game Done");
			});
		}
	}

	void onRecordStateChange (bool record)
	{
		// Example: the first toggle-on with NONE begins recording, toggle-off from BEGIN moves to
		// PAUSE, and the next toggle-on resumes rather than starting a new recording.
		if (record) {
			if(_recording == RECORDING_STATE.NONE) {
				beginRecording();
			} else if(_recording == RECORDING_STATE.PAUSE) {
				resumeRecording();
			}
		} else {
			if(_recording == RECORDING_STATE.BEGIN) {
				pauseRecording();
			}
		}
	}

	void enableRecording(bool v)
	{
		if (v) {
			//Enable Recording
			this._RecordToggle.interactable = true;
			this._RecordText.gameObject.SetActive(false);
		} else {
			this._RecordToggle.interactable = false;
			this._RecordText.gameObject.SetActive(false);
		}
	}

	void showManualRecordState(bool v)
	{
		// The sequence flips the mark's visibility, waits 1 second and repeats forever (-1 loops),
		// a blink with a 2-second period. SetUpdate(true) runs it on unscaled time so it keeps
		// blinking if the game pauses by time scale, and Pause() stops it from autoplaying once
		// built.
		if (_recordStateAction == null) {
			_recordStateAction = DOTween.Sequence ();
			_recordStateAction.AppendCallback (delegate {
				_RecordText.gameObject.SetActive(!_RecordText.gameObject.activeSelf);
			});
			_recordStateAction.AppendInterval (1f);

			_recordStateAction.SetUpdate (true);
			_recordStateAction.SetLoops (-1);
			_recordStateAction.Pause ();
		}

		if (v) {
			_recordStateAction.Play ();
		} else {
			// A paused sequence can stop on the visible step, so the mark is hidden explicitly.
			_recordStateAction.Pause();
			_RecordText.gameObject.SetActive(false);
		}
	}

	void beginRecording ()
	{
		_recording = RECORDING_STATE.BEGIN;
		showManualRecordState (true);
		ReplayService.Instance.SetUnlimitedLength ();

		(GameApplication.Instance.ActiveScene as GameScene).UpdateRecordState (true);
	}

	void pauseRecording()
	{
		_recording = RECORDING_STATE.PAUSE;
		showManualRecordState (false);
		ReplayService.Instance.PauseRecord ();

		(GameApplication.Instance.ActiveScene as GameScene).UpdateRecordState (false);
	}

	void resumeRecording() {
		_recording = RECORDING_STATE.BEGIN;
		showManualRecordState (true);
		ReplayService.Instance.ResumeRecord ();
		(GameApplication.Instance.ActiveScene as GameScene).UpdateRecordState (true);
	}

	void stopRecording()
	{
		_recording = RECORDING_STATE.DONE;

		showManualRecordState (false);
		this._RecordText.gameObject.SetActive (false);

		(GameApplication.Instance.ActiveScene as GameScene).UpdateRecordState (false);
	}

	void onPauseButton ()
	{
	}

	void onScoreUpdate (int score)
	{
		_ScoreText.text = string.Format ("{0}", score);
	}

	void Update ()
	{
		//处理返回键事件
		if (Input.GetKeyDown (KeyCode.Escape) && HeroActor.ActiveHero.IsAlive) {
			this._PlayToggle.isOn = !this._PlayToggle.isOn;
		}
	}

	protected override void addEventsToList ()
	{
		base.addEventsToList ();
		addInterestedEvent(GameCounter.EVENT_SCORE_UPDATED);
	}

	public override bool OnEvent (IGIIEvent zalvinorEvent)
	{
		// Score events carry the new score as an int Body; any other event goes to the base class,
		// whose result becomes the return value.
		bool shouldStay = true;
		switch (zalvinorEvent.Name) {
		case GameCounter.EVENT_SCORE_UPDATED:
			onScoreUpdate((int)zalvinorEvent.Body);
			break;
		default:
			shouldStay = base.OnEvent(zalvinorEvent);
			break;
		}

		return shouldStay;
	}
	
	public override void StaticBindUIComponents ()
	{
		base.StaticBindUIComponents ();
		_UIType = "UI_GAMEPLAY";
		// Widgets are found by child object name: the score label is the child named MoneyText and
		// the record toggle is RecordButton.
		_PlayToggle = this.GetComponentInChildrenByName<ToggleButton> ("PlayToggle");
		_ReplayButton = this.GetComponentInChildrenByName<Button> ("ReplayButton");
		_GoHomeButton = this.GetComponentInChildrenByName<Button> ("GoHomeButton");
		_ScoreText = this.GetComponentInChildrenByName<Text> ("MoneyText");
		_RecordToggle = this.GetComponentInChildrenByName<ToggleButton> ("RecordButton");
		_RecordText = this.GetComponentInChildrenByName<Text> ("RecordingMark");
	}
}
