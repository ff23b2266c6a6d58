// Stand-in for the AdMob SDK (GoogleMobileAds.Api): no network. A requested ad is loaded on the
// next frame; each ad shown is written to the console and counted.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice (string deviceId) { return this; }

            public Builder AddKeyword (string keyword) { return this; }

            public AdRequest Build () { return new AdRequest (); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize (320, 50);

        // Nothing is drawn, so the size is not kept.
        public AdSize (int width, int height) { }
    }

    public enum AdPosition { TopLeft, TopRight, BottomRight }

    public class Reward : EventArgs { }

    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        internal bool loaded;

        public void LoadAd (AdRequest request)
        {
            Dispatch.NextFrame (() =>
            {
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded (this, EventArgs.Empty);
            });
        }

        public bool IsLoaded () { return loaded; }

        // A full-screen ad opens, gives its reward if any, and is closed at once, used up.
        internal void ShowAndClose (Action reward)
        {
            Debug.Log (GetType ().Name + " shown");
            if (OnAdOpening != null) OnAdOpening (this, EventArgs.Empty);
            if (reward != null) reward ();
            loaded = false;
            if (OnAdClosed != null) OnAdClosed (this, EventArgs.Empty);
        }
    }

    // A loaded view shows on Show and hides on Hide or Destroy; counted per kind of view.
    public class AdView<T> : Ad
    {
        public static int shown, visible;
        bool onScreen;

        static AdView () { Host.reset += () => shown = visible = 0; }

        public void Show ()
        {
            if (!loaded || onScreen) return;
            onScreen = true;
            shown++;
            visible++;
            Debug.Log (typeof (T).Name + " shown");
        }

        public void Hide ()
        {
            if (!onScreen) return;
            onScreen = false;
            visible--;
        }

        public void Destroy () { Hide (); }
    }

    public class BannerView : AdView<BannerView>
    {
        public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class NativeExpressAdView : AdView<NativeExpressAdView>
    {
        public NativeExpressAdView (string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class InterstitialAd : Ad
    {
        public static int shown;

        static InterstitialAd () { Host.reset += () => shown = 0; }

        public InterstitialAd (string adUnitId) { }

        public void Show ()
        {
            if (!loaded) return;
            shown++;
            ShowAndClose (null);
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static int shown;
        public event EventHandler<Reward> OnAdRewarded;

        static RewardBasedVideoAd ()
        {
            Host.reset += () =>
            {
                Instance = new RewardBasedVideoAd ();
                shown = 0;
            };
        }

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd ();

        public void LoadAd (AdRequest request, string adUnitId) { LoadAd (request); }

        // Watched to the end: rewarded, then closed.
        public void Show ()
        {
            if (!loaded) return;
            shown++;
            ShowAndClose (() => { if (OnAdRewarded != null) OnAdRewarded (this, new Reward ()); });
        }
    }
}
