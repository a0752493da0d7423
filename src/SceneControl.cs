/*
 * Serves as the base for the scene controllers. On Start it clears the loading flag, removes the
 * banner ad and calls onStartScene, which sets the music indices through initBGM and may play the
 * default track. While enabled, the scene is GameApplication's ActiveScene and is registered with
 * the event center. Subclasses override OnEvent and InterestedEvents to handle their events.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public abstract class SceneControl : MonoBehaviour, IGIIEventObserver, IGIIEventObserverEx
{
    public static string SceneName = string.Empty;

    public abstract string SCENE_TYPE { get; }

    public bool _PlayBGMOnLoad;
    public MusicEnum[] _BGMList;
    
    private void Start()
    {
        GameApplication.Instance.LoadingInProgress = false;
        AdsManager.RemoveBanner();

        onStartScene();
    }

    public virtual void PlayBGM(int index = -1)
    {
        int idx = index;
        if (idx < 0)
        {
            // A negative index, such as the -1 set by the base initBGM, picks a random entry from
            // _BGMList.
            idx = UnityEngine.Random.Range(0, _BGMList.Length);
        }

        AudioController.Instance.PlayMusic(_BGMList[idx], true, 0.75f);
    }

    protected virtual void OnEnable()
    {
        // Without a GameApplication the scene is neither made active nor registered.
        if (GameApplication.Instance == null)
        {
            return;
        }

        if (GameApplication.Instance.ActiveScene != this)
        {
            GameApplication.Instance.ActiveScene = this;
        }

        ZALVINORControlCenter.Instance.RegisterEventObserverEx(this);
    }

    protected virtual void OnDisable()
    {
        // Unregisters before the null check, so this runs even when GameApplication is gone.
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);

        if (GameApplication.Instance == null)
        {
            return;
        }

        if (GameApplication.Instance.ActiveScene == this)
        {
            GameApplication.Instance.ActiveScene = null;
        }
    }

    public int DefaultBGM { get; protected set; }
    public int SpecialBGM { get; protected set; }
    

    protected virtual void initBGM()
    {
        DefaultBGM = -1;
        SpecialBGM = -1;
    }

    protected virtual void onStartScene()
    {
        initBGM();

        if (_PlayBGMOnLoad)
        {
            PlayBGM(this.DefaultBGM);
        }
    }

    public void TakeScreenshot()
    {
        // The file name includes the screen size and a timestamp to the second, so shots of the
        // same size taken in different seconds get different names.
        string path = string.Format("{0}/screen_{1}x{2}_{3}.png",
                "/Users/daldemex/UnityWorkspace/ShadowRunner/Marketing/1.1.0 截图/1136x640",
                Screen.width, Screen.height,
                System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        Application.CaptureScreenshot(path);
    }

    public virtual bool OnEvent(IGIIEvent zalvinorEvent)
    {
        // Eats every event by default; subclasses fall back here for names they don't handle.
        return true;
    }

    public virtual IList<string> InterestedEvents
    {
        get
        {
            return new string[0];
        }
    }
}
