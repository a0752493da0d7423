// Stand-in for the AdMob ad plugin (admob.Admob, AdSize, AdPosition): banners and interstitials as
// state, one "[ads] …" line per call; an interstitial is ready once loaded, until it is shown.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    public enum AdSize { Banner }
    public enum AdPosition { BOTTOM_CENTER }

    public class Admob
    {
        static Admob _instance;
        static Admob() { Engine.OnReset += () => _instance = null; }
        public static Admob Instance() => _instance ??= new Admob();

        readonly HashSet<string> _banners = new HashSet<string>();
        bool _interstitialLoaded;
        /// <summary>Stand-in only: the instance names of the banners on screen.</summary>
        public IReadOnlyCollection<string> bannersShown => _banners;

        public void initAdmob(string bannerId, string interstitialId) => SdkLog.Line($"[ads] init admob {bannerId} {interstitialId}");
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            _banners.Add(instanceName);
            SdkLog.Line($"[ads] show banner {instanceName} {size} {position} {marginY}");
        }
        public void removeBanner(string instanceName) { _banners.Remove(instanceName); SdkLog.Line($"[ads] remove banner {instanceName}"); }
        public void loadInterstitial() { _interstitialLoaded = true; SdkLog.Line("[ads] load interstitial"); }
        public bool isInterstitialReady() => _interstitialLoaded;
        public void showInterstitial()
        {
            SdkLog.Line(_interstitialLoaded ? "[ads] show interstitial" : "[ads] show interstitial (not loaded)");
            _interstitialLoaded = false;
        }
    }
}
