using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests
{
    /// <summary>
    /// Casts the stub's FindObjectOfType result, which is the first component of type T on an
    /// active object in creation order, or null when there is none.
    /// </summary>
    static T Find<T> () where T : Object { return (T)Object.FindObjectOfType (typeof (T)); }

    // The first scene, as at launch: the Ads object starts the networks, which answer next frame.
    static void StartAds (bool adsRemoved = false)
    {
        Host.Reset ();
        // Static fields live for the whole test run, so the non-public Setting_Instant flag and
        // AppLovin's loaded flag are set back to false before each load. The first of these is set
        // through reflection.
        typeof (S_AdsSetting).GetField ("Setting_Instant", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, false);
        S_Applovin.InterstialLoaded = false;
        // The tests treat a value of 1 as ads bought off, and with it every entry of Ready reads
        // false.
        PlayerPrefs.SetInt ("removead", adsRemoved ? 1 : 0);
        Scenes.Register ();
        Host.Load ("Ads");
        Host.Run (0.1f);
    }

    // Whether each network has an ad: Chartboost, AdMob interstitial, rewarded video, Unity Ads,
    // AppLovin, and AdMob banner and native, which show when they have one.
    static bool[] Ready ()
    {
        S_AdmobBanner.instance.show ();
        S_AdmobNativeSmall.instance.show ();
        return new[] { Chartboost.hasInterstitial (CBLocation.Default), S_AdmobInterstitial.instance.IsInterstitialLoaded (),
            S_AdmobRewardedVideo.instance.Isloaded (), S_UnityAds.instance.IsUnityAd_available (), S_Applovin.InterstialLoaded,
            BannerView.visible == 1, NativeExpressAdView.visible == 1 };
    }

    [Fact]
    public void AdsSettingCopiesItsIdsKeepsItselfAndAsksEveryNetworkUnlessAdsAreRemoved ()
    {
        StartAds ();
        Assert.Equal ("Enter Banner id", S_AdsSetting.GetBannerID ());
        Assert.Equal ("Enter Rewardedvideo id", S_AdsSetting.GetRewardedVideoID ());
        Assert.Equal ("Enter Unity id", S_AdsSetting.GetUnityID ());
        Assert.True (S_AdsSetting.VideoTurn_Or_Interstitial);
        Assert.All (Ready (), Assert.True);
        // The Ads object is still found by name after another scene loads, which shows it was kept
        // across the load.
        Host.Load ("MainMenu1");
        Assert.NotNull (GameObject.Find ("Ads").GetComponent<S_Applovin> ());
        StartAds (true);
        Assert.All (Ready (), Assert.False);
    }

    // A panel whose S_AdsOnEnable is enabled, or whose S_AdsOnDisable is disabled, with these choices.
    static void Panel (bool onEnable, string ad, string banner = "Nill", string native = "Nill")
    {
        GameObject panel = new GameObject ("Panel");
        // The panel starts in the opposite state so that adding the script does not fire the edge
        // under test. With onEnable false the panel is active, so S_AdsOnDisable is enabled at
        // once and only its disable is tested.
        panel.SetActive (!onEnable);
        MonoBehaviour script = onEnable ? panel.AddComponent<S_AdsOnEnable> () : panel.AddComponent<S_AdsOnDisable> ();
        string[] fields = { "Select_Ad_Network", "Select_Banner", "Select_Native" }, choices = { ad, banner, native };
        for (int i = 0; i < 3; i++)
        {
            FieldInfo f = script.GetType ().GetField (fields[i]);
            // Each choice is parsed by name into the field's own enum type, so a name must match a
            // member exactly or Enum.Parse throws.
            f.SetValue (script, System.Enum.Parse (f.FieldType, choices[i]));
        }
        panel.SetActive (onEnable);
        Host.Frame ();
    }

    [Fact]
    public void AdsOnEnableAndOnDisableShowTheChosenNetworkAndShowOrHideBannerAndNative ()
    {
        StartAds ();
        foreach (bool onEnable in new[] { true, false })
        {
            Panel (onEnable, "admob_interstital", "Show", "Show");
            Panel (onEnable, "Applovin_Interstital");
            Panel (onEnable, "Chartboost");
            Panel (onEnable, "Unity_Ad");
            Panel (onEnable, "Nill", "Hide", "Hide");
        }
        // The first Chartboost ad was used up, so the second choice only asked for a new one.
        Panel (false, "Chartboost");
        // Each network counter reads 2, one per pass of the loop. The banner was shown once per
        // pass, then left hidden along with the native view by the Hide choices.
        Assert.Equal (new[] { 2, 2, 2, 2, 2, 0, 0 }, new[] { InterstitialAd.shown, AppLovin.shown, Chartboost.shown, Advertisement.shown,
            BannerView.shown, BannerView.visible, NativeExpressAdView.visible });
        PlayerPrefs.SetInt ("removead", 1);
        // With ads removed, an interstitial panel that also shows a banner changes nothing, and
        // both counts stay where they were.
        Panel (true, "admob_interstital", "Show");
        Assert.Equal (2, InterstitialAd.shown);
        Assert.Equal (0, BannerView.visible);
    }

    [Fact]
    public void CustomRotationGivesChartboostEveryThirdTurnAndFlipsOnlyOnThePreferredNetwork ()
    {
        StartAds ();
        S_AdsOnEnable ads = new GameObject ("Panel").AddComponent<S_AdsOnEnable> ();
        // Trace: the first call shows a Unity ad and turns the flag false. The second shows an
        // AdMob interstitial, turns the flag back true and leaves chart at 2. The third shows
        // Chartboost and resets chart to 0. With the flag then forced false, a fourth call shows a
        // second Unity ad and the flag stays false.
        ads.OnCustomeAd ();
        Assert.Equal (1, Advertisement.shown);
        Assert.False (S_AdsSetting.VideoTurn_Or_Interstitial);
        ads.OnCustomeAd ();
        Assert.Equal (1, InterstitialAd.shown);
        Assert.True (S_AdsSetting.VideoTurn_Or_Interstitial);
        Assert.Equal (2, PlayerPrefs.GetInt ("chart"));
        ads.OnCustomeAd ();
        Assert.Equal (new[] { 1, 1, 1 }, new[] { Chartboost.shown, Advertisement.shown, InterstitialAd.shown });
        Assert.Equal (0, PlayerPrefs.GetInt ("chart"));
        S_AdsSetting.VideoTurn_Or_Interstitial = false;
        ads.OnCustomeAd ();
        Assert.Equal (2, Advertisement.shown);
        Assert.False (S_AdsSetting.VideoTurn_Or_Interstitial);

        // After a restart with ads removed nothing loaded, so once the preference is cleared the
        // call shows nothing. A frame later, AdMob, Unity Ads and Chartboost report ads loaded.
        StartAds (true);
        PlayerPrefs.SetInt ("removead", 0);
        ads = new GameObject ("Panel").AddComponent<S_AdsOnEnable> ();
        ads.OnCustomeAd ();
        Assert.Equal (0, Advertisement.shown + InterstitialAd.shown + Chartboost.shown);
        Host.Frame ();
        Assert.True (S_AdmobInterstitial.instance.IsInterstitialLoaded () && S_UnityAds.instance.IsUnityAd_available ());
        Assert.True (Chartboost.hasInterstitial (CBLocation.Default));
        AppLovin.ShowInterstitial ();
        Assert.Equal (1, AppLovin.shown);
    }

    [Fact]
    public void AdsOnClickButtonsFallBackToAppLovinAndLoadScenes ()
    {
        StartAds ();
        S_AdsOnClick click = new GameObject ("Buttons").AddComponent<S_AdsOnClick> ();
        // The first call uses up the AdMob interstitial, so the second falls back to AppLovin,
        // leaving 1 on each counter.
        click.OnAdmobInterstitial ();
        click.OnAdmobInterstitial ();
        Assert.Equal (new[] { 1, 1 }, new[] { InterstitialAd.shown, AppLovin.shown });
        click.OnAdmobNativeSmall ();
        click.OnUnityAd ();
        click.OnChartboostInterstitial ();
        click.OnRewardedVideo ();
        Assert.Equal (new[] { 1, 1, 1, 1 }, new[] { NativeExpressAdView.shown, Advertisement.shown, Chartboost.shown, RewardBasedVideoAd.shown });
        // The 300 coins are expected from the rewarded video.
        Assert.Equal (300, PlayerPrefs.GetInt ("Currency"));
        // The fallback already used AppLovin's ad, so this call leaves the count at 1. After one
        // frame a new ad has loaded and the next call shows it.
        click.OnApplovinAdInterstitial ();
        Assert.Equal (1, AppLovin.shown);
        Host.Frame ();
        click.OnApplovinAdInterstitial ();
        Assert.Equal (2, AppLovin.shown);
        // Build index 1 is expected to be MainMenu1, loaded at the end of the next frame.
        click.loadScene (1);
        Host.Frame ();
        Assert.Equal ("MainMenu1", Host.Scene);
    }

    [Fact]
    public void RewardedVideoTriesUnityThenAdmobElseSaysThereIsNone ()
    {
        StartAds (true);
        S_Rewardedvideo reward = new GameObject ("Reward").AddComponent<S_Rewardedvideo> ();
        // The dialog is created inactive, so it becoming active marks the no-video case.
        reward.NoVideoDialogue = Scenes.Make ("NoVideo", null, false);
        // With ads removed nothing loaded at start, so the AdMob rewarded video is requested by
        // hand and given a frame to load.
        S_AdmobRewardedVideo.instance.requestInterstitial ();
        Host.Frame ();
        reward.ShowRewardedVideo ();
        Assert.Equal (300, PlayerPrefs.GetInt ("Currency"));
        Assert.False (reward.NoVideoDialogue.activeInHierarchy);
        reward.ShowRewardedVideo ();
        Assert.True (reward.NoVideoDialogue.activeInHierarchy);
        S_UnityAds.instance.instantiatUnityAd ();
        S_AdmobRewardedVideo.instance.requestInterstitial ();
        Host.Frame ();
        reward.ShowRewardedVideo ();
        // With both loaded, Unity goes first: Advertisement.shown reaches 1, the AdMob count of 1
        // is left from the first call, and coins reach 600.
        Assert.Equal (new[] { 1, 1 }, new[] { Advertisement.shown, RewardBasedVideoAd.shown });
        Assert.Equal (600, PlayerPrefs.GetInt ("Currency"));
    }

    [Fact]
    public void NativeAdIsAskedForAtStartAndShownOnceLoaded ()
    {
        StartAds (true);
        S_AdmobNativeAds native = new GameObject ("Native").AddComponent<S_AdmobNativeAds> ();
        // The request made at start has not answered after one frame, so nothing shows.
        Host.Frame ();
        native.ShowNativeAd ();
        Assert.Equal (0, NativeExpressAdView.shown);
        Host.Frame ();
        native.ShowNativeAd ();
        Assert.Equal (1, NativeExpressAdView.shown);
        // Two calls in one frame raise shown only from 1 to 2 and leave one view visible.
        Host.Frame ();
        native.ShowNativeAd ();
        native.ShowNativeAd ();
        Assert.Equal (new[] { 2, 1 }, new[] { NativeExpressAdView.shown, NativeExpressAdView.visible });
    }

    [Fact]
    public void CustomeUILoadsTheMenuAndOpensTheStoreLinks ()
    {
        StartAds ();
        S_CustomeUI ui = Find<S_CustomeUI> ();
        ui.OnRateUs ();
        // The expected links are built from the placeholder ids, and OpenURL passes its argument
        // through unchanged.
        Assert.Equal ("https://play.google.com/store/apps/details?id=Enter bundle id", Host.LastUrl);
        ui.OnMoreApps ();
        Assert.Equal ("https://play.google.com/store/apps/developer?id=Sample+Developer", Host.LastUrl);
        ui.OpenURL ("https://example.com/privacy");
        Assert.Equal ("https://example.com/privacy", Host.LastUrl);
        ui.CallScene ();
        Host.Frame ();
        Assert.Equal ("MainMenu1", Host.Scene);
    }

    /// <summary>
    /// LevelSelection is loaded after the Ads scene so the kept ad objects sit beside the shop, and
    /// one frame runs before the handler is found.
    /// </summary>
    static S_IAP_Handler Shop ()
    {
        StartAds ();
        Host.Load ("LevelSelection");
        Host.Frame ();
        return Find<S_IAP_Handler> ();
    }

    static Sdkbox.Product Product (string name) { return new Sdkbox.Product { name = name }; }

    [Fact]
    public void OffersAddCoinsCloseTheShopAndTheBiggerOnesRemoveAds ()
    {
        S_IAP_Handler shop = Shop ();
        // A product that is not an offer, and a restored offer, add neither coins nor the
        // remove-ads flag.
        shop.OnPurchaseSuccess (Product ("gold"));
        shop.OnRestoreSuccess (Product ("offer1"));
        Assert.Equal (0, PlayerPrefs.GetInt ("Currency") + PlayerPrefs.GetInt ("removead"));
        int[] coins = { 6000, 12000, 20000, 40000, 80000 };
        int total = 0;
        for (int i = 0; i < 5; i++)
        {
            shop.inAppScreen.SetActive (true);
            shop.OnPurchaseSuccess (Product ("offer" + (i + 1)));
            // Running totals are 6000, 18000, 38000, 78000 and then 158000, and from offer3 on
            // removead is also set to 1. The shop is reopened each pass because each purchase
            // closes it.
            total += coins[i];
            Assert.Equal (total, PlayerPrefs.GetInt ("Currency"));
            Assert.Equal (total.ToString (), shop.CoinsText.text);
            Assert.False (shop.inAppScreen.activeInHierarchy);
            Assert.Equal (i >= 2 ? 1 : 0, PlayerPrefs.GetInt ("removead"));
        }
    }

    [Fact]
    public void RemoveAdsAndRestoreHideTheAdsAndUnlockAllUnlocksEveryLevel ()
    {
        S_IAP_Handler shop = Shop ();
        foreach (bool restore in new[] { false, true })
        {
            // Each pass clears the flag and restores the button, so purchase and restore are
            // checked from the same ready state.
            PlayerPrefs.SetInt ("removead", 0);
            shop.RemoveAdButton.SetActive (true);
            Assert.All (Ready (), Assert.True);
            if (restore) shop.OnRestoreSuccess (Product ("removead"));
            else shop.OnPurchaseSuccess (Product ("removead"));
            Assert.Equal (1, PlayerPrefs.GetInt ("removead"));
            Assert.Equal (0, BannerView.visible + NativeExpressAdView.visible);
            Assert.False (shop.RemoveAdButton.activeInHierarchy);
        }
        shop.OnPurchaseSuccess (Product ("unlockall"));
        Assert.Equal (15, PlayerPrefs.GetInt ("UnlockLevels"));
        // Each level's first child serves as its lock, and it is hidden once all 15 levels are
        // unlocked.
        Assert.All (shop.ls.Level, l => Assert.False (l.transform.GetChild (0).gameObject.activeInHierarchy));
    }
}
