/*
 * Holds the logger keys and the event and item name strings, plus helpers that build names from a
 * score bucketed into hundreds. Key always returns the Android key, and Channel always returns
 * null.
 */
using UnityEngine;

public static class AppLoggerConfigs
{
    public const string AppKeyIOS = "YOUR_IOS_APP_KEY";
    public const string AppKeyAndroid = "YOUR_ANDROID_APP_KEY";

    public static string Key
    {
        get
        {
            return AppKeyAndroid;
        }
    }

    public static string Channel
    {
        get
        {
            return null;
        }
    }

    public static class Events
    {
        // Score
        public const string SCORE = "Score";
        public static string ScoreEvent(int score)
        {
            // Integer division buckets the score: 250 gives "SCORE/2", 99 gives "SCORE/0", and
            // negative scores round toward zero.
            return string.Format("SCORE/{0:D}", score / 100);
        }
     
    }

    public static class Items
    {
        // Props
        public const string BOOST = "Boost";
        public const string CUBE = "Cube";

        // Achievements
        public const string FIRST_BLOOD = "FirstBlood";

        // Game Over
        public const string RETRY_BY_AD = "Retry.AD";
        public const string RETRY_BY_CA = "Retry.CA";
        public const string RETRY = "Retry.All";
        public const string NO_RETRY = "Retry.NO";

        // funcational
        public static string FirstBlood(int score)
        {
            // Uses the same bucketing, so 1234 gives "FirstBlood/12".
            return string.Format("{0}/{1:D}", FIRST_BLOOD, score / 100);
        }
    }
}
