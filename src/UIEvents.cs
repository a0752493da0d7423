/*
 * Collects the string names of UI events, such as retry, pause, shop and in-app purchase actions,
 * and builds per-screen event names from a UI type and a state.
 */
using UnityEngine;

public static class UIEvents
{
    public const string EVENT_RETRY_BY_MONEY    = "Event.UI.Retry.By.Money";
    public const string EVENT_RETRY_BY_ADS      = "Event.UI.Retry.By.Ads";
    public const string EVENT_NO_RETRY          = "Event.UI.No.Retry";
    public const string EVENT_GO_HOME           = "Event.UI.Go.Home";
    public const string EVENT_REPLAY            = "Event.UI.Replay";
    public const string EVENT_GO_HOME_ON_PAUSE  = "Event.UI.Go.Home.On.Pause";
    public const string EVENT_REPLAY_ON_PAUSE   = "Event.UI.Replay.On.Pause";
    public const string EVENT_SHARE             = "Event.UI.Share";
    public const string EVENT_PAUSE             = "Event.UI.Pause";
    public const string EVENT_RESUME            = "Event.UI.Resume";
    public const string EVENT_SHOP              = "Event.UI.Shop";
    public const string EVENT_SOUND_TOGGLE      = "Event.UI.Sound.Toggle";
    public const string EVENT_GAME_MODE         = "Event.UI.GameMode";
    public const string EVENT_PLAY_GAME         = "Event.UI.PlayGame";
    public const string EVENT_RANKING           = "Event.UI.Ranking";
    public const string EVENT_IAP_NO_ADS        = "Event.UI.IAP.NoAds";
    public const string EVENT_IAP_RESTORE       = "Event.UI.IAP.Restore";

    public static string Event(string UIType, UIEventEnum state)
    {        
        // The enum prints as its member name, so Event("Shop", UIEventEnum.SHOW_READY) yields
        // UIEvents.Shop.SHOW_READY; the UIEvents prefix keeps these names apart from the fixed
        // Event.UI names above.
        return string.Format("UIEvents.{0}.{1}", UIType, state);
    }
}
