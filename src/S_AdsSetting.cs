/*
 * On the first Start, this copies ad unit ids, the Unity Ads id, the bundle id and a more-apps
 * link from inspector fields into static fields. Static getters then serve these values to the ad
 * and UI classes. The first instance to start is kept across scene loads and, unless "removead" is
 * 1, requests ads from every network and starts the AppLovin SDK. A static flag makes later
 * instances skip all of this, so the values set on the first one hold for the whole run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[RequireComponent(typeof(S_Applovin))]
public class S_AdsSetting : MonoBehaviour {

    public enum AdmobNativLarg_Position
    {
        Top,
        TopLeft,
        Topright,
        Bottom,
        BottomLeft,
        BottomRight
    }
    public enum AdmobNativSmall_Position
    {
        Top,
        TopLeft,
        Topright,
        Bottom,
        BottomLeft,
        BottomRight
    }
    [Header("\tEnter AD Ids")]
    [Header(" ")]
    [SerializeField]
    private System.String Admob_Banner = "Enter Banner id";
    [SerializeField]
    private System.String Admob_Interstitial = "Enter Interstitial id";
    [SerializeField]
    private System.String Admob_Native = "Enter Native id";
    [SerializeField]
    private System.String Admob_RewardedVideo = "Enter Rewardedvideo id";
    [SerializeField]
    private System.String Unity_Ad_id = "Enter Unity id";
    [Header("")]
    [SerializeField]
    private System.String bundle_id = "Enter bundle id";
    [Header("")]
    [Header("")]
    [SerializeField]
    private System.String MoreApps_id = "https://play.google.com/store/apps/developer?id=Sample+Developer";
	
	/// <summary>
	/// Static copies let other classes read the ids without a reference. They stay string.Empty
	/// until the first Start runs.
	/// </summary>
	private static string Admob_BannerId = string.Empty;
    private static string Admob_InterstitialId = string.Empty;
    private static string Admob_NativeId = string.Empty;
    private static string Admob_RewardedVideoId = string.Empty;
    private static string Unity_Id = string.Empty;
    private static string App_Id = string.Empty;			//get bundle identifier
    private static string MoreApp = string.Empty;
    /// <summary>
    /// Shared with S_AdsOnEnable to alternate video and interstitial turns. It starts true, so the
    /// first custom ad prefers a Unity video.
    /// </summary>
    public static bool VideoTurn_Or_Interstitial;
    /// <summary>
    /// Set once and never cleared, so settings objects in later scenes neither overwrite the ids
    /// nor request ads again.
    /// </summary>
    static bool Setting_Instant;
    // Use this for initialization
    void Start()
    {

		if (!Setting_Instant)
		{

			Setting_Instant = true;
			VideoTurn_Or_Interstitial = true;
			Admob_BannerId = Admob_Banner;
		    Admob_InterstitialId = Admob_Interstitial;
		    Admob_NativeId = Admob_Native;
		    Admob_RewardedVideoId = Admob_RewardedVideo;
		    Unity_Id = Unity_Ad_id;
		    App_Id = bundle_id;
		    MoreApp = MoreApps_id;
		    DontDestroyOnLoad(this);

		    if (PlayerPrefs.GetInt("removead") != 1)
		        AdsInit();

		}
    }
	
	/// <summary>
	/// The ids must already be copied, since the network wrappers read them through the getters;
	/// for example, instantiatUnityAd reads GetUnityID. The final Chartboost call shows a cached ad
	/// if one exists, otherwise it caches one.
	/// </summary>
	void AdsInit()
	{
	    S_Chartboost.instance.requestInterstitial();
        S_AdmobBanner.instance.requestInterstitial();
        S_AdmobInterstitial.instance.requestInterstitial();
        S_AdmobNativeSmall.instance.requestInterstitial();
        S_AdmobRewardedVideo.instance.requestInterstitial();
        S_UnityAds.instance.instantiatUnityAd();
		
		AppLovin.SetUnityAdListener("Ads");
		AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

	    S_Chartboost.instance.ShowChartboostS();
	}

    /// <summary>
    /// Each getter returns the value copied in Start, or string.Empty if Start has not yet run.
    /// </summary>
    public static string GetBannerID()
    {
        return Admob_BannerId;
    }
    public static string GetInterstitialID()
    {
        return Admob_InterstitialId;
    }
    public static string GetNativeSmallID()
    {
        return Admob_NativeId;
    }
    public static string GetRewardedVideoID()
    {
        return Admob_RewardedVideoId;
    }
    public static string GetUnityID()
    {
        return Unity_Id;
    }
    public static string GetBundleId()
    {
        return App_Id;
    }
    public static string GetMoreAppsLink()
    {
        return MoreApp;
    }
}
