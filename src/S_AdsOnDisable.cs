/*
 * Triggers ads when its component or GameObject is disabled, according to three choices set in the
 * inspector. OnDisable first shows an interstitial from the selected network, or runs OnCustomeAd,
 * then shows or hides the small native ad and the banner. OnCustomeAd alternates between a Unity
 * ad and an AdMob interstitial using the shared S_AdsSetting.VideoTurn_Or_Interstitial flag, with
 * AppLovin as a fallback.
 */
using UnityEngine;

public class S_AdsOnDisable : MonoBehaviour
{

    public enum Interstitial_Ads_Selection
    {
        Nill,
        admob_interstital,
        Applovin_Interstital,
        Chartboost,
        Unity_Ad,
        Custome,
    }

    public enum AdmobNativLarg_Ads_Selection
    {
        Nill,
        Show,
        Hide
    }

    public enum AdmobNativSmall_Ads_Selection
    {
        Nill,
        Show,
        Hide
    }

    public enum Banner_Ads_Selection
    {
        Nill,
        Show,
        Hide
    }

    /// <summary>
    /// Nill leaves that ad type untouched. These public fields are serialized by Unity, so each
    /// object's choice is set in the inspector.
    /// </summary>
    public Interstitial_Ads_Selection Select_Ad_Network;
    public AdmobNativSmall_Ads_Selection Select_Native;
    public Banner_Ads_Selection Select_Banner;

    void OnDisable()
    {
        print(Select_Ad_Network+"...:...");
        // Show Interstitial here
        if (Select_Ad_Network == Interstitial_Ads_Selection.admob_interstital)
        {
            // With no ad ready, show starts a load instead of displaying anything.
            S_AdmobInterstitial.instance.show();
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Custome)
        {
            OnCustomeAd();
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Unity_Ad)
        {
            if (S_UnityAds.instance.IsUnityAd_available())
            {
                S_UnityAds.instance.ShowUnityAd();
            }
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Applovin_Interstital)
        {
            if (S_Applovin.InterstialLoaded)
            {
                AppLovin.ShowInterstitial();
            }
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Chartboost)
        {
            S_Chartboost.instance.ShowChartboost();
        }



        // Show Native Ads
        if (Select_Native == AdmobNativSmall_Ads_Selection.Show)
        {
            S_AdmobNativeSmall.instance.show();
        }
        else if (Select_Native == AdmobNativSmall_Ads_Selection.Hide)
        {
            S_AdmobNativeSmall.instance.hide();
        }

        // Show Banner Ads
        if (Select_Banner == Banner_Ads_Selection.Show)
        {
            // With no banner loaded, show only starts a load, so the banner appears on a later
            // call.
            S_AdmobBanner.instance.show();
        }
        else if (Select_Banner == Banner_Ads_Selection.Hide)
        {
            S_AdmobBanner.instance.Hide();
        }
    }


    /// <summary>
    /// Example: with the flag true and a Unity ad available, the Unity ad plays and the flag
    /// becomes false, so the next call tries the AdMob interstitial first. If that interstitial is
    /// ready, it shows and sets the flag back to true. If nothing is ready on the true side,
    /// AppLovin is preloaded and the AdMob show call starts a load.
    /// </summary>
    public void OnCustomeAd()
    {
        if (S_AdsSetting.VideoTurn_Or_Interstitial)
        {
            if (S_UnityAds.instance.IsUnityAd_available())
            {
                S_UnityAds.instance.ShowUnityAd();
                S_AdsSetting.VideoTurn_Or_Interstitial = false;
            }
            else if (S_Applovin.InterstialLoaded)
            {
                AppLovin.ShowInterstitial();
                S_AdsSetting.VideoTurn_Or_Interstitial = false;
            }
            else
            {
                AppLovin.PreloadInterstitial();
                S_AdmobInterstitial.instance.show();
            }

        }
        else
        {
            if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
            {
                S_AdmobInterstitial.instance.show();
                S_AdsSetting.VideoTurn_Or_Interstitial = true;
            }
            else if (S_Applovin.InterstialLoaded)
            {
                AppLovin.ShowInterstitial();
                S_AdsSetting.VideoTurn_Or_Interstitial = true;
            }
            else if (S_UnityAds.instance.IsUnityAd_available())
            {
                // A Unity ad shown from this branch leaves the flag false, so the next call still
                // prefers AdMob.
                S_UnityAds.instance.ShowUnityAd();
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
