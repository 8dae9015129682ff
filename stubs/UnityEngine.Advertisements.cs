// Stand-in for Unity Ads (UnityEngine.Advertisements): not Unity, no ads. IsReady is true and Show reports
// Finished to resultCallback at the end of the frame, unless a test sets another result or not ready.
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
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;
        public static bool isShowing { get { return false; } }

        internal static void Reset() { ready = true; result = ShowResult.Finished; }

        public static bool IsReady(string placementId = null) { return ready; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            ShowResult r = result;
            if (showOptions != null && showOptions.resultCallback != null)
                Engine.later.Add(() => showOptions.resultCallback(r));
        }
    }
}
