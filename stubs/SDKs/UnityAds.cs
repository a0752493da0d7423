// Stand-in for the engine's ads service (UnityEngine.Advertisements): a rewarded video is always
// ready; Show prints "[ads] show video <placement>" and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions showOptions)
        {
            SdkLog.Line($"[ads] show video {placementId}");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
