// A stand-in for Unity Ads: it plays no video. An interstitial is only logged; a rewarded ad is ready and reports
// that it was watched to the end, or the readiness and result a test has set, so that Skipped and Failed can be checked.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;
        public static bool ready = true;

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show()
        {
            Debug.Log("An ad was shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            // Calls back at once; Unity waits until the ad closes.
            options.resultCallback(result);
        }
    }
}
