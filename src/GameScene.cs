/*
 * Runs one play session, from stage setup through death, retry and exit. On start it turns the
 * selected level into a scene setup index and a hard-mode flag. It then builds the stage, preloads
 * ads, places the hero and restarts replay recording. A hero death sets Time.timeScale to 0 and
 * shows either the retry popup or the result popup. A retry by money or ads revives the hero, and
 * time resumes once HERO_REVIVE_DONE arrives. _savedRecordingState carries the recording state
 * across the retry popup. Every exit path goes through finishGame, which finishes the game counter
 * and titles the replay only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameScene : SceneControl
{
    public static string SceneName = "Game";

    /// <summary>
    /// Levels below this map to a scene setup and mode by halving. XMAS_LEVEL is handled
    /// separately, and any other level from 99 up keeps the serialized scene index.
    /// </summary>
    private const int LEVEL_SPECIAL_BASE = 99;
    private const int XMAS_LEVEL = 100;
    private const int XMAS_LEVEL_INDEX = 3;
    /// <summary>
    /// These BGM numbers are indices into the inherited _BGMList; normal levels draw their default
    /// track from 0..DEFAULT_BGM_MAX_INDEX.
    /// </summary>
    private const int DEFAULT_BGM_MAX_INDEX = 3;
    private const int SPECIAL_BGM_NORMAL = 4;
    private const int DEFAULT_BGM_XMAS = 5;
    private const int SPECIAL_BGM_XMAS = 6;
    public override string SCENE_TYPE { get { return GameScene.SceneName; } }

    public UIBase _PauseUIPrefab;
    public UIBase _RetryUIPrefab;
    public UIBase _ResultUIPrefab;

    [SerializeField]
    private UIBase _activeGamePlayUI;
    [SerializeField]
    private UIBase _activePauseUI;
    [SerializeField]
    private UIBase _activeRetryUI;
    [SerializeField]
    private UIBase _activeResultUI;

    /// <summary>
    /// Holds whichever popup was opened last; set to null when a retry or resume closes it.
    /// </summary>
    private UIBase _currentPopUI;

    public Transform _HeroPosition;
    public GameObject _HeroPrefab;
    [SerializeField]
    private HeroActor _hero;

    public SceneSetup[] _SceneSetups;
    [SerializeField]
    private int _activeSceneIndex = -1;
    [SerializeField]
    private SceneSetup _activeSceneSetup;

    private bool _hardMode;

    /// <summary>
    /// Records whether replay recording was running when the retry popup opened, so the chosen
    /// retry option can bring it back.
    /// </summary>
    private bool _savedRecordingState;

    public void OnPauseUI()
    {
        _currentPopUI = UIUtils.OpenPopWindow(ref _activePauseUI, _PauseUIPrefab);
    }

    protected override void initBGM()
    {
        // XMAS_LEVEL always gets fixed tracks; every other level gets a random default track and
        // the shared special track.
        if (GameCounter.CurrentGame.CurrentLevel == XMAS_LEVEL)
        {
            this.DefaultBGM = DEFAULT_BGM_XMAS;
            this.SpecialBGM = SPECIAL_BGM_XMAS;
        }
        else
        {
            // Int Random.Range excludes its maximum, so the +1 makes all of 0..3 possible.
            this.DefaultBGM = UnityEngine.Random.Range(0, DEFAULT_BGM_MAX_INDEX + 1);
            this.SpecialBGM = SPECIAL_BGM_NORMAL;
        }
    }

    protected override void onStartScene()
    {
        // Set before base.onStartScene, because that calls initBGM, which reads CurrentLevel.
        GameCounter.CurrentGame.CurrentLevel = GameApplication.Instance.SelectLevel;
        int level = GameApplication.Instance.SelectLevel;
        _hardMode = false;

        if (level < LEVEL_SPECIAL_BASE)
        {
            // Example: level 4 gives setup 2 in normal mode; level 5 gives setup 2 in hard mode.
            // Level 99 and levels above 100 skip both branches.
            _activeSceneIndex = level / 2;
            _hardMode = level % 2 > 0;
        }
        else if (level == XMAS_LEVEL)
        {
            _activeSceneIndex = XMAS_LEVEL_INDEX;
            _hardMode = true;
        }

        // The base plays the BGM chosen by initBGM; the stage is built only after that.
        base.onStartScene();
        initStage();

        if (!AdsManager.IsInterstitialReady())
        {
            AdsManager.LoadInterstitial();
        }

        if (!AdsManager.IsVideoAdsReady())
        {
            AdsManager.LoadVideoAds();
        }

        // Reuses a hero already assigned in the scene; otherwise spawns one at the marker's
        // position.
        if (_hero == null)
        {
            var go = GameObject.Instantiate(_HeroPrefab);
            go.transform.position = _HeroPosition.position;
            _hero = go.GetComponent<HeroActor>();
        }

        // The marker is destroyed in both cases, after its position has been read.
        GameObject.Destroy(_HeroPosition.gameObject);

        // A recording left running or paused is stopped first, so the new one starts from a
        // stopped state.
        if (ReplayService.Instance.IsRecording || ReplayService.Instance.IsPaused)
        {
            ReplayService.Instance.StopRecord();
        }

        if (ReplayService.Instance.IsReady)
        {
            ReplayService.Instance.SetDefaultLength();
            ReplayService.Instance.StartRecord();
        }
        else
        {
            Debug.LogWarning("!! ReplayService is not ready !!");
        }
    }

    private void initStage()
    {
        if (_activeSceneIndex < 0)
        {
            _activeSceneIndex = UnityEngine.Random.Range(0, _SceneSetups.Length);
        }

        if (_activeSceneSetup._Theme == null)
        {
            // Each part is instantiated from the chosen setup's prefab only when the active setup
            // does not hold one yet.
            _activeSceneSetup._Theme = GameObject.Instantiate(_SceneSetups[_activeSceneIndex]._Theme);
        }

        _activeSceneSetup._Theme.gameObject.SetActive(true);
        
        if (_activeSceneSetup._Level == null)
        {
            _activeSceneSetup._Level = GameObject.Instantiate(_SceneSetups[_activeSceneIndex]._Level);
        }

        int startRow = _activeSceneSetup._Level._StartRow;
        // A negative _StartRow means a random start row; int Random.Range gives 0 to _TotalRows-1.
        if (startRow < 0)
        {
            startRow = Random.Range(0, _activeSceneSetup._Level._TotalRows);
        }

        _activeSceneSetup._Level.ShowRows(startRow);

        _activeSceneSetup._Level.gameObject.SetActive(true);

        if (_activeSceneSetup._SecretPath == null)
        {
            _activeSceneSetup._SecretPath = 
                GameObject.Instantiate(_SceneSetups[_activeSceneIndex]._SecretPath);
        }

        _activeSceneSetup._SecretPath.gameObject.SetActive(true);

        if (_hardMode)
        {
            // Hard mode adds a mob group on top of the level's own content.
            ActorFactory.Instance.CreateMobGroup(-1);
        }

        // The logged row is the one actually shown, including a randomly chosen one.
        AppLogger.Instance.StartLevel(GameApplication.Instance.SelectLevel, startRow);
        AppLogger.Instance.UseRole(GameApplication.Instance.CurrentAccount.Inventory.HeroInBattle);
    }

    public void PauseGame(bool pauseMusic = true)
    {
        // A timeScale of 0 freezes scaled time and WaitForSeconds waits. ResumeGame sets it back
        // to 1 and always unpauses the music.
        Time.timeScale = 0f;
        if (pauseMusic)
        {
            AudioController.Instance.PauseMusic(true);
        }
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        AudioController.Instance.PauseMusic(false);
    }

    private void onHeroDead(HeroActor hero)
    {
        // Death freezes the game. It stays frozen until a revive finishes or the player leaves
        // through go home or replay.
        PauseGame(pauseMusic: true);
                
    }


    public void UpdateRecordState(bool record)
    {
        _savedRecordingState = record;
    }

    public void SaveRecordStateAndPause()
    {
        // Only a running, unpaused recording counts as saved, so nothing that was already paused
        // or stopped gets paused here.
        _savedRecordingState = ReplayService.Instance.IsRecording && !ReplayService.Instance.IsPaused;

        if (_savedRecordingState)
        {
            Debug.Log("ReplayService: Paused");
            ReplayService.Instance.PauseRecord();
        }
    }

    public void ResumeSaveRecordState()
    {
        // When recording was saved as running, a paused recording is resumed and any other state
        // starts a fresh one.
        if (_savedRecordingState)
        {
            Debug.Log("ReplayService: Resumed");
            if (ReplayService.Instance.IsPaused)
            {
                ReplayService.Instance.ResumeRecord();
            }
            else
            {
                ReplayService.Instance.StartRecord();
            }
        }

        // Cleared so that a later call neither resumes nor restarts recording again.
        _savedRecordingState = false;
    }

    private void onHeroDeadDone(HeroActor hero)
    {
        // Runs through the coroutine helper with a zero delay. The retry popup appears only if a
        // retry is allowed and money or ads can pay for it; otherwise the game is finished and the
        // result popup shows.
        this.StartCoroutineDelay(() =>
        {
            if (GameCounter.CurrentGame.CanRetry &&
                (GameCounter.CurrentGame.CanRetryByMoney || GameCounter.CurrentGame.CanRetryByAds))
            {

                _currentPopUI = UIUtils.OpenPopWindow(ref _activeRetryUI, _RetryUIPrefab,
                    onOpen: () =>
                    {
                        // Recording pauses once the popup is open and resumes through whichever
                        // retry option closes it.
                        SaveRecordStateAndPause();
                    });
            }
            else
            {
                finishGame();
                
                _currentPopUI = UIUtils.OpenPopWindow(ref _activeResultUI, _ResultUIPrefab);
            }
        }, delay: 0f);
    }

    private void onHeroReviveDone(HeroActor hero)
    {
        ResumeGame();
    }

    private void onHeroReviveReady(HeroActor hero)
    {
        
    }

    private void onHeroTransformBegin(HeroActor hero)
    {
        
    }

    private void onHeroTransformDone(HeroActor hero)
    {
        
    }

    private void finishGame()
    {
        // Guarded so the counter's FinishGame and the replay title run only once, even though
        // several exit paths call this.
        if (!GameCounter.CurrentGame.Finished)
        {
            GameCounter.CurrentGame.FinishGame();

            ReplayService.Instance.SetTitle(
                GameCounter.CurrentGame.Score,
                GameCounter.CurrentGame.NewRecord);
        }

        // Runs on every call and stops all tweens without jumping them to their end values.
        DG.Tweening.DOTween.KillAll(complete: false);
    }

    private void onNoRetry()
    {
        // Restores recording before the popup closes and the result popup opens.
        ResumeSaveRecordState();

        UIUtils.ClosePopWindow(_activeRetryUI, delegate
        {
            finishGame();
            _currentPopUI = UIUtils.OpenPopWindow(ref _activeResultUI, _ResultUIPrefab);
            AppLogger.Instance.FinishLevel(string.Empty);
        });
    }

    private void onRetryByMoney()
    {
        // If money can't pay, nothing happens and the retry popup stays open.
        if (GameCounter.CurrentGame.CanRetryByMoney)
        {
            GameCounter.CurrentGame.RetryByMoney();
            ResumeSaveRecordState();

            UIUtils.ClosePopWindow(_activeRetryUI, delegate
            {
                // Revive runs after the popup has closed; HERO_REVIVE_DONE then calls ResumeGame
                // to restart time.
                HeroActor.ActiveHero.Revive();
                _currentPopUI = null;
            });
        }
    }

    private void onRetryByAds()
    {
        GameCounter.CurrentGame.RetryByAds();
        ResumeSaveRecordState();

        UIUtils.ClosePopWindow(_activeRetryUI, delegate
        {
            HeroActor.ActiveHero.Revive();
            _currentPopUI = null;
        });
    }

    public override bool OnEvent(IGIIEvent zalvinorEvent)
    {
        // Events handled here report as eaten; names without a case go to the base handler.
        bool eat = true;
        switch (zalvinorEvent.Name)
        {
            case ZALVINOREventNames.HERO_DEAD:
                // Every hero event carries the HeroActor as its body.
                onHeroDead((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.HERO_DEAD_DONE:
                onHeroDeadDone((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.HERO_REVIVE_DONE:
                onHeroReviveDone((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.HERO_REVIVE_READY:
                onHeroReviveReady((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.HERO_TRANSFORM_BEGIN:
                onHeroTransformBegin((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.HERO_TRANSFORM_DONE:
                onHeroTransformDone((HeroActor)zalvinorEvent.Body);
                break;
            case ZALVINOREventNames.UI_RETRY_NO:
                onNoRetry();
                break;
            case ZALVINOREventNames.UI_RETRY_BY_MONEY:
                onRetryByMoney();
                break;
            case ZALVINOREventNames.UI_RETRY_BY_ADS:
                onRetryByAds();
                break;
            case ZALVINOREventNames.UI_GO_HOME:
                finishGame();
                AppLogger.Instance.FinishLevel(string.Empty);
                ZALVINORControlCenter.Instance.ExecuteCommand(ZALVINORCommandNames.GO_HOME);
                // ResumeGame restores timeScale, which is still 0 after a death.
                ResumeGame();
                break;
            case ZALVINOREventNames.UI_REPLAY:
                finishGame();
                AppLogger.Instance.FinishLevel(string.Empty);
                ZALVINORControlCenter.Instance.ExecuteCommand(ZALVINORCommandNames.PLAY_GAME);
                ResumeGame();
                break;
            case ZALVINOREventNames.UI_GO_HOME_ON_PAUSE:
                // Leaving from the pause menu stops and discards the replay and logs a failed
                // level rather than a finished one.
                ReplayService.Instance.StopRecord();
                ReplayService.Instance.Discard();
                finishGame();
                AppLogger.Instance.FailLevel(string.Empty);
                // Time is frozen while paused, so the 0.1 s wait runs on unscaled time; a scaled
                // wait would not elapse.
                this.StartCoroutineDelay(() =>
                {
                    ZALVINORControlCenter.Instance.ExecuteCommand(ZALVINORCommandNames.GO_HOME);
                    ResumeGame();
                }, 
                delay: 0.1f, 
                unscaled: true);
                break;
            case ZALVINOREventNames.UI_REPLAY_ON_PAUSE:
                ReplayService.Instance.StopRecord();
                ReplayService.Instance.Discard();
                finishGame();
                AppLogger.Instance.FailLevel(string.Empty);
                this.StartCoroutineDelay(() =>
                {
                    ZALVINORControlCenter.Instance.ExecuteCommand(ZALVINORCommandNames.PLAY_GAME);
                    ResumeGame();
                },
                delay: 0.1f,
                unscaled: true);
                break;
            case ZALVINOREventNames.UI_SHARE:
                break;
            case ZALVINOREventNames.UI_PAUSE:
                PauseGame(true);
                _currentPopUI = UIUtils.OpenPopWindow(ref _activePauseUI, _PauseUIPrefab);
                break;
            case ZALVINOREventNames.UI_RESUME:
                // Time resumes only when the pause popup has finished closing.
                UIUtils.ClosePopWindow(_activePauseUI, ResumeGame);
                _currentPopUI = null;
                break;
            // These events are listed as interests but take no action; returning true marks them
            // as eaten.
            case ZALVINOREventNames.MOB_DEAD_DONE:
                break;
            case ZALVINOREventNames.PORTAL_DEAD:
                break;
            default:
                eat = base.OnEvent(zalvinorEvent);
                break;
        }

        return eat;
    }

    public override IList<string> InterestedEvents
    {
        get
        {
            // A new array is built on each read; OnEvent's switch decides what each name does.
            return new string[] 
            {
                ZALVINOREventNames.HERO_DEAD,
                ZALVINOREventNames.HERO_DEAD_DONE,
                ZALVINOREventNames.HERO_REVIVE_DONE,
                ZALVINOREventNames.HERO_TRANSFORM_BEGIN,
                ZALVINOREventNames.HERO_TRANSFORM_DONE,
                ZALVINOREventNames.MOB_DEAD_DONE,
                ZALVINOREventNames.PORTAL_DEAD,
                ZALVINOREventNames.UI_RETRY_BY_ADS,
                ZALVINOREventNames.UI_RETRY_BY_MONEY,
                ZALVINOREventNames.UI_RETRY_NO,
                ZALVINOREventNames.UI_PAUSE,
                ZALVINOREventNames.UI_RESUME,
                ZALVINOREventNames.UI_REPLAY,
                ZALVINOREventNames.UI_GO_HOME,
                ZALVINOREventNames.UI_GO_HOME_ON_PAUSE,
                ZALVINOREventNames.UI_REPLAY_ON_PAUSE,
                ZALVINOREventNames.UI_SHARE,
            };
        }
    }
}
