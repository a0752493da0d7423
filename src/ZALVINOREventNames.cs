/*
 * The event and command names that scenes and spawners listen for, each equal to the name its
 * firer uses.
 */
public static class ZALVINOREventNames
{
    public const string HERO_DEAD = HeroActor.EVENT_DEAD;
    public const string HERO_DEAD_DONE = HeroActor.EVENT_DEAD_DONE;
    public const string HERO_REVIVE_DONE = HeroActor.EVENT_REVIVE_DONE;
    public const string HERO_REVIVE_READY = HeroActor.EVENT_REVIVE_READY;
    public const string HERO_TRANSFORM_BEGIN = HeroActor.EVENT_TRANSFORM;
    public const string HERO_TRANSFORM_DONE = HeroActor.EVENT_TRANSFORM_DONE;

    public const string MOB_DEAD_DONE = FlyMob.EVENT_DEAD_DONE;
    public const string MOB_FLYMOB_BORN = FlyMob.EVENT_BORN;
    public const string MOB_FLYMOB_DEAD = FlyMob.EVENT_DEAD;

    public const string PICKUP_DEAD = PickupActor.EVENT_DEAD;
    public const string PICKUP_TREASURE_DEAD = Treasure.EVENT_DEAD;
    public const string PICKUP_BONUS_TREASURE_DEAD = BonusTreasureActor.EVENT_DEAD;
    public const string PORTAL_DEAD = PortalActor.EVENT_DEAD;

    public const string GAMECOUNTER_PICKUP_COUNT_CHANGE = GameCounter.EVENT_PICKUP_COUNT_CHANGE;

    public const string UI_RETRY_BY_MONEY = UIEvents.EVENT_RETRY_BY_MONEY;
    public const string UI_RETRY_BY_ADS = UIEvents.EVENT_RETRY_BY_ADS;
    public const string UI_RETRY_NO = UIEvents.EVENT_NO_RETRY;
    public const string UI_GO_HOME = UIEvents.EVENT_GO_HOME;
    public const string UI_REPLAY = UIEvents.EVENT_REPLAY;
    public const string UI_GO_HOME_ON_PAUSE = UIEvents.EVENT_GO_HOME_ON_PAUSE;
    public const string UI_REPLAY_ON_PAUSE = UIEvents.EVENT_REPLAY_ON_PAUSE;
    public const string UI_SHARE = UIEvents.EVENT_SHARE;
    public const string UI_PAUSE = UIEvents.EVENT_PAUSE;
    public const string UI_RESUME = UIEvents.EVENT_RESUME;
    public const string UI_SHOP = UIEvents.EVENT_SHOP;
    public const string UI_TOGGLE_SOUND = UIEvents.EVENT_SOUND_TOGGLE;
    public const string UI_GAME_MODE = UIEvents.EVENT_GAME_MODE;
    public const string UI_PLAY_GAME = UIEvents.EVENT_PLAY_GAME;
    public const string UI_RANKING = UIEvents.EVENT_RANKING;
    public const string UI_NOADS = UIEvents.EVENT_IAP_NO_ADS;
    public const string UI_RESTORE = UIEvents.EVENT_IAP_RESTORE;
}

public static class ZALVINORCommandNames
{
    public const string GO_HOME = GameAppCommands.COMMAND_GO_HOME;
    public const string PLAY_GAME = GameAppCommands.COMMAND_PLAY_GAME;
}
