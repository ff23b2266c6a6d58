/*
 * Wraps the AdMob rewarded video singleton in a persistent component that loads a video, reports
 * whether it is ready and shows it. Awake on the first instance fetches
 * RewardBasedVideoAd.Instance and subscribes its load, failure, reward and close events, and
 * duplicates destroy their GameObject. A reward event is forwarded to
 * S_Rewardedvideo.OnVideoReward. Closing only clears isLoaded, so a new video loads only when
 * requestInterstitial is called again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

using GoogleMobileAds.Common;

public class S_AdmobRewardedVideo : MonoBehaviour
{

    /// <summary>
    /// Set after the first subscription, so a second call to instantiateRewardedVideo on this
    /// component does not attach the handlers twice to the shared SDK object.
    /// </summary>
    bool rewardBasedEventHandlersSet;
    void Start()
	{
	}

    public static S_AdmobRewardedVideo instance
    {
        get
        {                
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_AdmobRewardedVideo)) as S_AdmobRewardedVideo;

                if (_instance == null)
                {
                    GameObject g = new GameObject("S_AdmobRewardedVideo");
                    DontDestroyOnLoad(g);
                    _instance = g.AddComponent<S_AdmobRewardedVideo>();
                }
            }

            return _instance;
        }   
    }

    private RewardBasedVideoAd Videointerstitial;
    private bool instantiated;
    /// <summary>
    /// Public, so other code can read or change it; requestInterstitial does nothing while it is
    /// true.
    /// </summary>
    public bool isLoaded;

    public static S_AdmobRewardedVideo _instance = null;

    
    void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_AdmobRewardedVideo>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }

        if(!_instance.instantiated)
        {
            _instance.instantiateRewardedVideo();
        }
    }

    void instantiateRewardedVideo()
	{
        string adUnitId = S_AdsSetting.GetRewardedVideoID();
        print("[AdmobInterstitial]-> instantiateInterstitital ()-ID:" + adUnitId);

        // Get singleton reward based video ad reference.
        Videointerstitial = RewardBasedVideoAd.Instance;
        instantiated = true;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        if (!rewardBasedEventHandlersSet)
        {            
            Videointerstitial.OnAdLoaded += HandleRewardBasedVideoLoaded;
            Videointerstitial.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when the user should be rewarded for watching a video.
            Videointerstitial.OnAdRewarded += HandleRewardBasedVideoRewarded;
            Videointerstitial.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedEventHandlersSet = true;
        }
    }

 
    public void requestInterstitial()
	{

        if (isLoaded)
        {
            return;
        }

        if (!instantiated)
        {
            print("[AdmobInterstitial]-> requestInterstitial () - error not instansiated");
            return;
        }

        print("[AdmobInterstitial]-> requestInterstitial ()");

        // Create an ad request.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddKeyword("unity")
            .AddTestDevice("E253E27F4F7DA1193EB04F220963BB32")
            .AddTestDevice("0319dd8c5ce0e93faa1823cc5a1cd484")
            .AddTestDevice("792FDB972F4494A7236C8DDA18F72D96")
            .AddTestDevice("4C7416BBA4ED3228774921C106D6F3CB")
            .AddTestDevice("94EB31C78FE0629DCC809BEF68EC06DC")
            .Build();
        // The ad unit ID is read again from S_AdsSetting at load time instead of reusing the value
        // logged in instantiateRewardedVideo.
        Videointerstitial.LoadAd(request, S_AdsSetting.GetRewardedVideoID());
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        print("User rewarded with: 10000");
        S_Rewardedvideo.OnVideoReward();
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        isLoaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs e)
    {
        isLoaded = false;
    }

    /// <summary>
    /// No reload starts here, unlike the interstitial close handler.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        isLoaded = false;
    }




    // Update is called once per frame
    void Update()
	{


    }

    /// <summary>
    /// Asks the SDK rather than the isLoaded field; S_AdsOnClick.OnRewardedVideo calls this before
    /// showVideo.
    /// </summary>
    public bool Isloaded()
    {
        return Videointerstitial.IsLoaded();
    }

    public void showVideo()
    {
        // Shows without a readiness check; the caller in S_AdsOnClick checks Isloaded first.
        Videointerstitial.Show();
    }
}
