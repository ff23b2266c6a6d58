using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class S_AdsOnClick : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void OnAdmobInterstitial()
    {
        if (S_AdmobInterstitial.instance.IsInterstitialLoaded())
        {
            S_AdmobInterstitial.instance.show();
        } else
        {
            OnApplovinAdInterstitial();

        }
    }



    public void OnAdmobNativeSmall()
    {
        S_AdmobNativeSmall.instance.show();
    }



    public void OnApplovinAdInterstitial()
    {
        if (S_Applovin.InterstialLoaded)
        {
                AppLovin.ShowInterstitial();
            print("called");
        }
        else
        {
            print("not loaded");
            AppLovin.PreloadInterstitial();
        }
    }

    public void OnRewardedVideo()
    {
#if UNITY_ANDROID
        if (S_AdmobRewardedVideo.instance.Isloaded())
        {
            S_AdmobRewardedVideo.instance.showVideo();
        }
#elif UNITY_EDITOR
        return;
#endif
    }


    public void OnUnityAd()
    {
        print(S_UnityAds.instance.IsUnityAd_available());
        if (S_UnityAds.instance.IsUnityAd_available()) { S_UnityAds.instance.ShowUnityAd(); }

        
    }


    public void OnChartboostInterstitial()
    {
#if UNITY_ANDROID
		S_Chartboost.instance.ShowChartboost();
#elif UNITY_EDITOR
		return;
#endif
    }

    private bool ShowChartBoost()
    {
        if (S_Chartboost.instance.ShowChartboost())
        {
            PlayerPrefs.SetInt("chart", 0);
            return true;
        }
        else
        {
            return false;
        }
    }


    public void OnCustomeAd()
    {
        if (PlayerPrefs.GetInt("removead") == 1) return;

        if (PlayerPrefs.GetInt("chart") >= 2)
        {

            if (!ShowChartBoost())
            {
                if (S_AdsSetting.VideoTurn_Or_Interstitial)
                {
                    if (S_UnityAds.instance.IsUnityAd_available()) { S_UnityAds.instance.ShowUnityAd(); S_AdsSetting.VideoTurn_Or_Interstitial = false; }
                    else if (S_AdmobInterstitial.instance.IsInterstitialLoaded()) { S_AdmobInterstitial.instance.show(); }
                    else if (S_Applovin.InterstialLoaded) { AppLovin.ShowInterstitial(); S_UnityAds.instance.instantiatUnityAd(); }
                    else {
                        AppLovin.PreloadInterstitial();
                        S_AdmobInterstitial.instance.LoadInterstitial();
                        S_UnityAds.instance.instantiatUnityAd();
                        ShowChartBoost();
                        }
                }
                else
                {
                    if (S_AdmobInterstitial.instance.IsInterstitialLoaded()) { S_AdmobInterstitial.instance.show(); S_AdsSetting.VideoTurn_Or_Interstitial = true; }
                    else if (S_UnityAds.instance.IsUnityAd_available()) { S_UnityAds.instance.ShowUnityAd(); }
                    else if (S_Applovin.InterstialLoaded) { AppLovin.ShowInterstitial();
                        S_UnityAds.instance.instantiatUnityAd();
                    }
                    else {
                        AppLovin.PreloadInterstitial();
                        S_AdmobInterstitial.instance.LoadInterstitial();
                        S_UnityAds.instance.instantiatUnityAd();
                        ShowChartBoost();
                        }

                }

        }
        }
        else
        {
            PlayerPrefs.SetInt("chart", PlayerPrefs.GetInt("chart") + 1);
            if (S_AdsSetting.VideoTurn_Or_Interstitial)
            {
                if (S_UnityAds.instance.IsUnityAd_available()) { S_UnityAds.instance.ShowUnityAd(); S_AdsSetting.VideoTurn_Or_Interstitial = false; }
                else if (S_AdmobInterstitial.instance.IsInterstitialLoaded()) { S_AdmobInterstitial.instance.show(); }
                else if (S_Applovin.InterstialLoaded) { AppLovin.ShowInterstitial(); S_UnityAds.instance.instantiatUnityAd(); }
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
                if (S_AdmobInterstitial.instance.IsInterstitialLoaded()) { S_AdmobInterstitial.instance.show(); S_AdsSetting.VideoTurn_Or_Interstitial = true; }
                else if (S_UnityAds.instance.IsUnityAd_available()) { S_UnityAds.instance.ShowUnityAd(); }
                else if (S_Applovin.InterstialLoaded) { AppLovin.ShowInterstitial(); S_UnityAds.instance.instantiatUnityAd(); }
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

    public void loadScene(int no)
    {
        SceneManager.LoadScene(no);
    }

    public void success()
    {
        print("...success...");
    }



}
