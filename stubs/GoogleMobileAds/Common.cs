// Stand-in for the AdMob SDK's common part (GoogleMobileAds.Common): its answers come back on
// the engine's next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    static class Dispatch
    {
        internal static void NextFrame (Action call) { Host.NextFrame (call); }
    }
}
