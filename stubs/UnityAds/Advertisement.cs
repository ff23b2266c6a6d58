// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no network; ready from the frame
// after Initialize. The viewer watches each ad to the end; each is written to the console and
// counted.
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
        static bool ready;
        public static int shown;

        static Advertisement ()
        {
            Host.reset += () =>
            {
                ready = false;
                shown = 0;
            };
        }

        public static void Initialize (string gameId) { Host.NextFrame (() => ready = true); }

        public static bool IsReady () { return ready; }

        public static bool IsReady (string placementId) { return ready; }

        public static void Show () { Show ("video", null); }

        public static void Show (string placementId, ShowOptions showOptions)
        {
            if (!ready) return;
            shown++;
            Debug.Log ("Unity Ads " + placementId + " shown");
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback (ShowResult.Finished);
        }
    }
}
