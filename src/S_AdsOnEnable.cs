/*
 * When the attached object becomes active, this shows ads chosen by three inspector fields, unless
 * the "removead" preference is 1. It shows one interstitial network first, then the small native
 * ad, then the banner. The custom choice runs OnCustomeAd, which rotates networks using the
 * "chart" preference counter and the shared S_AdsSetting.VideoTurn_Or_Interstitial flag. It falls
 * through to whichever network reports a ready ad, and when none is ready it requests new ads from
 * each one. Networks are reached through their static instance properties or static AppLovin
 * calls.
 */
using UnityEngine;


public class S_AdsOnEnable : MonoBehaviour {
    public enum Interstitial_Ads_Selection
    {
        Nill,
        admob_interstital,
        Applovin_Interstital,
        Unity_Ad,
        Chartboost,
        Custome
    }
    public enum Banner_Ads_Selection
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
    public enum AdmobNativLarg_Ads_Selection
    {
        Nill,
        Show,
        Hide
    }
    /// <summary>
    /// Picks the interstitial network for OnEnable; Nill matches no branch, so no interstitial is
    /// shown.
    /// </summary>
    public Interstitial_Ads_Selection Select_Ad_Network;
    /// <summary>
    /// Show or Hide drive the small native ad; Nill leaves it as it is.
    /// </summary>
    public AdmobNativSmall_Ads_Selection Select_Native;
    public Banner_Ads_Selection Select_Banner;

    /// <summary>
    /// Runs on every enable, so re-activating the same panel shows its ads again. The interstitial,
    /// native and banner steps are independent: no ready interstitial does not stop the other two.
    /// </summary>
    void OnEnable()
    {
        // PlayerPrefs.GetInt returns 0 for an unset key, so ads run until a purchase stores 1.
        if (PlayerPrefs.GetInt("removead") == 1)
            return;

		print (Select_Ad_Network + "...:...");
        if (Select_Ad_Network == Interstitial_Ads_Selection.admob_interstital)
        {
            S_AdmobInterstitial.instance.show();
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Custome)
        {
            OnCustomeAd();
        }
        else if(Select_Ad_Network == Interstitial_Ads_Selection.Unity_Ad)
        {
            // A Unity ad is shown only when the SDK reports one ready.
            if(S_UnityAds.instance.IsUnityAd_available())
                S_UnityAds.instance.ShowUnityAd();
        }
        else if (Select_Ad_Network == Interstitial_Ads_Selection.Chartboost)
        {
            S_Chartboost.instance.ShowChartboost();
        }
        else if(Select_Ad_Network == Interstitial_Ads_Selection.Applovin_Interstital && S_Applovin.InterstialLoaded)
        {
            AppLovin.ShowInterstitial();
        }

        if (Select_Native == AdmobNativSmall_Ads_Selection.Show)
        {
            print("....NativeAdType Small called");
            S_AdmobNativeSmall.instance.show();
        }
        else if (Select_Native == AdmobNativSmall_Ads_Selection.Hide)
            S_AdmobNativeSmall.instance.hide();

        if (Select_Banner == Banner_Ads_Selection.Show)
        {
            S_AdmobBanner.instance.show();
        }
        else if (Select_Banner == Banner_Ads_Selection.Hide)
            S_AdmobBanner.instance.Hide();
    }
    void OnDisable(){}

    /// <summary>
    /// Shows a cached Chartboost interstitial and, if one was shown, resets "chart" to 0, so the
    /// next two custom calls use other networks.
    /// </summary>
    private bool ShowChartBoost()
    {
        if (S_Chartboost.instance.ShowChartboost())
        {
            PlayerPrefs.SetInt("chart",0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: with "chart" at 0, the first call raises it to 1 and the second to 2, and both use
    /// other networks. The third call sees 2 and tries Chartboost first, resetting to 0 if shown.
    /// If Chartboost has nothing cached, the counter stays at 2 and every later call tries it
    /// first.
    /// </summary>
    public void OnCustomeAd()
    {
        // Checked again here because this public method can be called directly, not only from
        // OnEnable.
        if (PlayerPrefs.GetInt("removead") == 1)
            return;

        if (PlayerPrefs.GetInt("chart") >= 2)
        {
            if (!ShowChartBoost())
            {
                // True gives the video network first turn. Showing a Unity ad sets it false, and
                // showing an AdMob interstitial in the other branch sets it true, so the two
                // alternate. Fallback ads leave the flag unchanged.
                if (S_AdsSetting.VideoTurn_Or_Interstitial)
                {
                    if (S_UnityAds.instance.IsUnityAd_available()) {
                        S_UnityAds.instance.ShowUnityAd();
                        S_AdsSetting.VideoTurn_Or_Interstitial = false;
                    }
                    else if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
                        S_AdmobInterstitial.instance.show();
					else if (S_Applovin.InterstialLoaded)
					{
						AppLovin.ShowInterstitial();
						S_UnityAds.instance.instantiatUnityAd();
					}
					else
					{
						// Nothing is ready anywhere: request a fresh ad from each network and try
						// Chartboost, whose failure also starts caching one.
						AppLovin.PreloadInterstitial();
						S_AdmobInterstitial.instance.LoadInterstitial();
						S_UnityAds.instance.instantiatUnityAd();
						ShowChartBoost();
					}
				}
				else
				{
					if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
					{
						S_AdmobInterstitial.instance.show();
						S_AdsSetting.VideoTurn_Or_Interstitial = true;
					}
					else if (S_UnityAds.instance.IsUnityAd_available())
						S_UnityAds.instance.ShowUnityAd();
					else if (S_Applovin.InterstialLoaded)
					{
						AppLovin.ShowInterstitial();
						S_UnityAds.instance.instantiatUnityAd();
					}
					else
					{
						AppLovin.PreloadInterstitial();
						S_AdmobInterstitial.instance.LoadInterstitial();
						S_UnityAds.instance.instantiatUnityAd();
						ShowChartBoost();
					}
				}
			}
		}
		else {
			// Counts custom calls that skip Chartboost until the counter reaches 2.
			PlayerPrefs.SetInt("chart",PlayerPrefs.GetInt("chart")+1);
			if (S_AdsSetting.VideoTurn_Or_Interstitial)
			{
				if (S_UnityAds.instance.IsUnityAd_available())
				{
					S_UnityAds.instance.ShowUnityAd();
					S_AdsSetting.VideoTurn_Or_Interstitial = false;
				}
				else if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
					S_AdmobInterstitial.instance.show();
				else if (S_Applovin.InterstialLoaded)
				{
					AppLovin.ShowInterstitial();
					S_UnityAds.instance.instantiatUnityAd();
				}
				else
				{
					AppLovin.PreloadInterstitial();
					S_AdmobInterstitial.instance.LoadInterstitial();
					S_UnityAds.instance.instantiatUnityAd();
					ShowChartBoost();
				}
			}
			else
			{
				if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
				{
					S_AdmobInterstitial.instance.show();
					S_AdsSetting.VideoTurn_Or_Interstitial = true;
				}
				else if (S_UnityAds.instance.IsUnityAd_available())
					S_UnityAds.instance.ShowUnityAd();
				else if (S_Applovin.InterstialLoaded)
				{
					AppLovin.ShowInterstitial();
					S_UnityAds.instance.instantiatUnityAd();
				}
				else
				{
					AppLovin.PreloadInterstitial();
					S_AdmobInterstitial.instance.LoadInterstitial();
					S_UnityAds.instance.instantiatUnityAd();
					ShowChartBoost();
				}
			}
		}
    }

    void Start () {

	}
	

	void Update () {
	
	}
}
