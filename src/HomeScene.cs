/*
 * Routes events from the home screen. The sound toggle writes GameConfigs.EnableSound, and the
 * shop, ranking and game-mode events open their popups from the matching fields. UI_PLAY_GAME runs
 * the PLAY_GAME command. Music comes from the base setup, where DefaultBGM is -1, so PlayBGM picks
 * a random track when _PlayBGMOnLoad is set.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class HomeScene : SceneControl
{
    public static string SceneName = "Home";
    public override string SCENE_TYPE { get { return HomeScene.SceneName; } }

    [SerializeField]
    private UIBase _activeHomeUI;

    [SerializeField]
    private UIBase _activeRankingUI;

    [SerializeField]
    private UIBase _activeShopUI;

    [SerializeField]
    private UIBase _gameModeUI;
    

    protected override void initBGM()
    {
        base.initBGM();
    }

    protected override void onStartScene()
    {
        base.onStartScene();
    }
    
    public override bool OnEvent(IGIIEvent zalvinorEvent)
    {
        bool eat = true;
        switch (zalvinorEvent.Name)
        {
            case ZALVINOREventNames.UI_TOGGLE_SOUND:
                // The body must be a bool; the cast throws for any other type.
                GameConfigs.EnableSound = (bool)zalvinorEvent.Body;
                break;
            case ZALVINOREventNames.UI_SHOP:
                UIUtils.OpenPopWindow(ref _activeShopUI);
                break;
            case ZALVINOREventNames.UI_GAME_MODE:
                UIUtils.OpenPopWindow(ref _gameModeUI);
                break;
            case ZALVINOREventNames.UI_PLAY_GAME:
                // The game-mode popup has already stored the chosen level in SelectLevel before
                // this event fires.
                ZALVINORControlCenter.Instance.ExecuteCommand(ZALVINORCommandNames.PLAY_GAME);
                break;
            case ZALVINOREventNames.UI_RANKING:
                UIUtils.OpenPopWindow(ref _activeRankingUI);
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
            // UI_NOADS and UI_RESTORE have no case in OnEvent, so they reach the base handler,
            // which returns true.
            return new string[]
            {
                ZALVINOREventNames.UI_TOGGLE_SOUND,
                ZALVINOREventNames.UI_PLAY_GAME,
                ZALVINOREventNames.UI_SHOP,
                ZALVINOREventNames.UI_RANKING,
                ZALVINOREventNames.UI_GAME_MODE,
                ZALVINOREventNames.UI_NOADS,
                ZALVINOREventNames.UI_RESTORE,
            };
        }
    }
}
