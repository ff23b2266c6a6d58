// Stand-in for the Chartboost SDK (ChartboostSDK): no network; an interstitial is cached from
// the next frame and used up when shown, which is written to the console and counted.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation ();
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation> ();
        public static int shown;

        static Chartboost ()
        {
            Host.reset += () =>
            {
                cached.Clear ();
                shown = 0;
            };
        }

        public static void cacheInterstitial (CBLocation location) { Host.NextFrame (() => cached.Add (location)); }

        public static bool hasInterstitial (CBLocation location) { return cached.Contains (location); }

        public static void showInterstitial (CBLocation location)
        {
            if (!cached.Remove (location)) return;
            shown++;
            Debug.Log ("Chartboost interstitial shown");
        }
    }
}
