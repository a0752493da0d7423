/*
 * Player settings kept in PlayerPrefs. Init loads the sound switch; setting it saves it and turns
 * the audio listener fully on or off.
 */
using UnityEngine;

public static class GameConfigs
{
    public const string KEY_ENABLE_SOUND = "GAMECONFIGS.ENABLE_SOUND";

    private static bool _enableSound = true;

    public static void Init()
    {
        _enableSound = PlayerPrefs.GetInt(KEY_ENABLE_SOUND, 1) > 0;
        AudioListener.volume = _enableSound ? 1 : 0;
    }

    public static bool EnableSound
    {
        get { return _enableSound; }
        set
        {
            _enableSound = value;
            PlayerPrefs.SetInt(KEY_ENABLE_SOUND, value ? 1 : 0);
            PlayerPrefs.Save();
            AudioListener.volume = value ? 1 : 0;
        }
    }
}
