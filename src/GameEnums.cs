/*
 * The game's enums: actor kinds, sound and music clips (each clip is named after its member; a
 * sound's number is its value), UI event states, languages and render queues.
 */
public enum ActorType
{
    UNKNOWN,
    HERO,
    PICKUP,
    PICKUP_BONUS_GOLD,
    PICKUP_SHADOW_KILLER,
    PICKUP_TREASURE,
    PICKUP_BONUS_TREASURE,
    PORTAL,
    DIAMOND,
    POWERUP,
    SHADOW,
    MOB,
    MOB_MINION,
    FLY_MOB,
}

public enum SoundEnum
{
    NONE = 0,
    UI_DEFAULT_CLICK_01 = 1,
    UI_PLAY_GAME_02 = 2,
    GAMEPLAY_GHOST_BORN_03 = 3,
    GAMEPLAY_GHOST_DIE_04 = 4,
    GAMEPLAY_HERO_DIE_05 = 5,
    GAMEPLAY_PICKUP_COIN_06 = 6,
    GAMEPLAY_SHADOW_BORN_07 = 7,
    GAMEPLAY_SHADOW_DIE_10 = 10,
    UI_SHOP_UNLOCK_11 = 11,
    UI_SHOP_SELECT_HERO_12 = 12,
    GAMEPLAY_PICKUP_SHADOW_KILLER_BORN_13 = 13,
    GAMEPLAY_HERO_BORN_14 = 14,
    GAMEPLAY_HERO_LAND_15 = 15,
    GAMEPLAY_TREASURE_BORN_16 = 16,
}

public enum MusicEnum
{
    NULL,
    HOME,
    GAME_1,
    GAME_2,
    GAME_3,
    GAME_4,
    BOSS,
    XMAS,
    XMAS_BOSS,
}

public enum UIEventEnum
{
    SHOW_READY,
}

public enum LanguageEnum
{
    UNKNOWN,
    ENGLISH,
    CHINESE,
}

public enum RENDER_QUEUE
{
    DEFAULT = 0,
    BACKGROUND = 1000,
    GEOMETRY = 2000,
    TRANSPARENT = 3000,
    OVERLAY = 4000,
}
