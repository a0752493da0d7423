/*
 * Init sets a one-time flag and ignores later calls. The level, event and item methods have empty
 * bodies, HasOnlineKey always answers true, and OnlineValue always returns its default.
 * StringToType turns text into a string, int, float or bool, and returns the given default when
 * the text is null, empty or can't be parsed.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public static class ZALVINORAppLogger
{
    private static bool _inited = false;
    public static void Init(string appKey, string channel = null)
    {
        if (_inited)
        {
            return;
        }

        _inited = true;
    }

    public static void BeginLevel(string levelName = null)
    {
    }

    public static void EndCurrentLevel(bool success = true)
    {
    }

    public static void LogEvent(string eventName)
    {
    }

    public static void Collect(string itemId, int count = 1)
    {
    }

    public static void UserItem(string itemId, int count = 1)
    {
    }

    public static bool HasOnlineKey(string key)
    {
        return true;
    }

    public static T OnlineValue<T>(string key, T defaultValue = default(T))
    {
        return defaultValue;
    }

    public static T StringToType<T>(string v, T defaultValue = default(T))
    {
        if (v == null)
        {
            return defaultValue;
        }

        // Strings return before the length check, so an empty string comes back as itself rather
        // than as the default.
        if (typeof(T) == typeof(string))
        {
            return (T)Convert.ChangeType(v, typeof(T));
        }

        if (v.Length <= 0)
        {
            return defaultValue;
        }

        if (typeof(T) == typeof(System.Int32))
        {
            int tValue;
            if (int.TryParse(v, out tValue))
            {
                return (T)Convert.ChangeType(tValue, typeof(T));
            }

            Debug.LogWarningFormat("[StringToType] Can't convert [{0}] to int value", v);
            return defaultValue;
        }
        else if (typeof(T) == typeof(System.Single))
        {
            float tValue;
            if (float.TryParse(v, out tValue))
            {
                return (T)Convert.ChangeType(tValue, typeof(T));
            }
            
            Debug.LogWarningFormat("[StringToType] Can't convert [{0}] to float value", v);
            return defaultValue;
        }
        else if(typeof(T) == typeof(System.Boolean))
        {
            bool result = false;
            string t = v.ToLower();
            // The text is lowered first, so "Yes" and "TRUE" both match. Any other text is read as
            // an integer, so "2" gives true, while "0", "-1" or "no" give false.
            if(t == "yes" || t == "true")
            {
                result = true;
            }
            else
            {
                result = StringToType<int>(v, 0) > 0;
            }

            return (T)Convert.ChangeType(result,typeof(T));
        }

        // Any other T, such as double or long, logs an error and yields the default.
        Debug.LogErrorFormat("[StringToType] Don't support converting [{0}] to type [{1}]", v, typeof(T).Name);
        return defaultValue;
    }
}
