// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): each call is recorded as an event
// string and printed as "[analytics] <event> <args>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        static readonly List<string> _events = new List<string>();
        static Analytics() { Engine.OnReset += _events.Clear; }
        /// <summary>Stand-in only: the events received since the last reset, as "event args".</summary>
        public static IReadOnlyList<string> Events => _events;
        internal static void Record(params object[] parts)
        {
            var e = string.Join(" ", parts.Select(p => Convert.ToString(p, CultureInfo.InvariantCulture)));
            _events.Add(e);
            SdkLog.Line("[analytics] " + e);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Record("Start", appKey, channelId);
        public static void SetLogEnabled(bool value) => Record("SetLogEnabled", value);
        public static void Event(string eventId) => Record(eventId);
        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
            => Record(eventId, string.Join(",", attributes.Select(a => a.Key + "=" + a.Value)), value);
    }

    public static class GA
    {
        public static void StartLevel(string level) => Analytics.Record("StartLevel", level);
        public static void FinishLevel(string level) => Analytics.Record("FinishLevel", level);
        public static void FailLevel(string level) => Analytics.Record("FailLevel", level);
        public static void Use(string item, int amount, double price) => Analytics.Record("Use", item, amount, price);
        public static void Buy(string item, int amount, double price) => Analytics.Record("Buy", item, amount, price);
    }
}
