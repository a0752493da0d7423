/*
 * Application-wide singleton that wires up services, owns the player's GameData and loads scenes.
 * Awake registers commands, gives the new inventory a starting hero and issues the init command.
 * BeforeEverything, called through InitApp, sets the encryption key before CurrentAccount.Init
 * loads the encrypted saves. LoadScene runs one asynchronous load at a time and can report its
 * progress each frame through a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Description: Game Applcation Controller
/// </summary>
public class GameApplication : MonoBehaviour
{
    public static GameApplication Instance { get { return SingletonMonoBehaviour<GameApplication>.Instance; } }

    private SceneControl _activeScene;

    private UnityEngine.AsyncOperation _loadOperation;

    private GameData _gameData = new GameData();

    /// <summary>
    /// Select a level to play in gameplay.
    /// </summary>
    public int SelectLevel { get; set; }

    public GameData CurrentAccount { get { return _gameData; } }

    public SceneControl ActiveScene { get { return _activeScene; } set { _activeScene = value; } }

    void Awake()
    {
        if(SingletonMonoBehaviour<GameApplication>.DestroyExtraObjects( this ))
        {
            return;
        }
        GameAppCommands.RegisterAll();
        // Runs before any save is read, so a first-time player's inventory already holds a random
        // hero when loadInventory finds nothing stored and saves it.
        CurrentAccount.Inventory.Init();
        ZALVINORControlCenter.Instance.ExecuteCommand( GameAppCommands.COMMAND_INIT_APP );
    }

    private void prepareResources()
    {
    }

    public void InitAds()
    {
        AdsManager.Init();
        AdsManager.LoadInterstitial();
        AdsManager.LoadVideoAds();
    }

    public void BeforeEverything()
    {
        initDebugLog();
        // Must come before CurrentAccount.Init below, because loading decrypts the stored JSON
        // with this key.
        ValueEncryptManager.Instance.SetEncryptionKey( "ENCRYPTION_KEY_PLACEHOLDER" );
        prepareResources();
        Application.targetFrameRate = 60;
        DG.Tweening.DOTween.Init( true, true );
        InitAds();

        ReplayService.Instance.InitService();

        GamePlayCommands.RegisterAll();
        UICommands.RegisterAll();
        GameConfigs.Init();
        // Instance is this same singleton, so this loads the best score, inventory, history and
        // level records into _gameData.
        Instance.CurrentAccount.Init();
        AppLogger.Instance.Init();
    }

    private void initDebugLog()
    {
        UnityEngine.Debug.logger.logEnabled = false;
    }

    public void InitApp()
    {
        this.BeforeEverything();
        AudioListener.pause = false;
    }

    public void StartApp()
    {
        QualityManager.Instance.CurrentQualityLevel = QualityLevel.LOW;
    }

    void Update()
    {
        if(Input.GetKey( KeyCode.Escape ))
        {
            Application.Quit();
        }
    }

    void OnApplicationPause( bool pauseStatus )
    {
    }

    public bool LoadingInProgress { get; set; }

    public void LoadScene( string sceneName, bool activeAfterLoad = true, System.Action<AsyncOperation> loadCallback = null )
    {
        // Requests that arrive while the flag is set are dropped silently; the flag is raised
        // before the load begins.
        if(this.LoadingInProgress)
        {
            return;
        }
        LoadingInProgress = true;

        _loadOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( sceneName );
        // With false, the scene loads up to about 90% and waits until
        // ActivateNextSceneOnLoad(true) lets it switch.
        _loadOperation.allowSceneActivation = activeAfterLoad;
        if(loadCallback != null)
        {
            StartCoroutine( checkLoadingProgress( loadCallback ) );
        }
    }

    IEnumerator checkLoadingProgress( Action<AsyncOperation> loadCallback )
    {
        // The callback receives the operation every frame until it completes, the last time with
        // isDone set; then _loadOperation is cleared.
        while(_loadOperation != null)
        {
            loadCallback( _loadOperation );
            if(_loadOperation.isDone)
            {
                _loadOperation = null;
            }
            yield return null;
        }
    }

    public void ActivateNextSceneOnLoad( bool v = true )
    {
        if(_loadOperation != null)
        {
            _loadOperation.allowSceneActivation = v;
        }
    }
}
