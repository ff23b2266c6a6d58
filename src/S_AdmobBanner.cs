/*
 * Keeps one AdMob banner view alive across scenes and loads, shows and hides it on request. The
 * first instance to wake creates the BannerView and subscribes its event handlers. That instance
 * is either one placed in the scene or one the instance getter creates on demand. Any later
 * duplicate destroys its own GameObject. The isLoaded flag is set by the SDK events and gates both
 * showing and loading, and the close and leave-application events clear it and start a fresh load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class S_AdmobBanner : MonoBehaviour
{

    void Start()
    {
    }

    /// <summary>
    /// Looks first at the cached _instance, then for any S_AdmobBanner already in the scene, then
    /// creates a new persistent GameObject. AddComponent runs Awake at once, so _instance is set
    /// and the banner built before this assignment repeats it.
    /// </summary>
    public static S_AdmobBanner instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_AdmobBanner)) as S_AdmobBanner;

                if (_instance == null)
                {
                    GameObject g = new GameObject("S_AdmobBanner");
                    DontDestroyOnLoad(g);
                    _instance = g.AddComponent<S_AdmobBanner>();
                }
            }

            return _instance;
        }
    }

    private	BannerView banner;

    private bool instantiated;
    private	bool isLoaded;

    public	static	S_AdmobBanner	_instance = null;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_AdmobBanner>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }

        // A duplicate also reaches this check, but it reads the surviving instance, which is
        // already instantiated, so no second banner is created.
        if(!_instance.instantiated)
        {
            _instance.instantiateBanner();
        }
    }

    void instantiateBanner()
    {

        string adUnitId = S_AdsSetting.GetBannerID();

        // Create a 320x50 banner at the top of the screen.
        banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopLeft);
        instantiated = true;
        // Called when an ad request has successfully loaded.

        banner.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        banner.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        banner.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        banner.OnAdClosed += HandleAdClosing;
        // Both handlers are attached to OnAdClosed and run in subscription order, so the flag is
        // cleared before the closed handler requests a new ad.
        banner.OnAdClosed += HandleAdClosed;
        banner.OnAdLeavingApplication += HandleAdLeftApplication;

    }

    public void requestInterstitial()
    {
        // While a loaded ad is held, no new request is made; an event must clear the flag before
        // another load happens.
        if(isLoaded)
        {
            return;
        }

        if (!instantiated)
        {
            print("[Admobbanner]-> requestbanner() - error not instansiated");
            return;
        }

        print("[Admobanner]-> requestbanner ()");

        // Create an ad request.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("E253E27F4F7DA1193EB04F220963BB32")
            .AddTestDevice("470a51114f47c798dd7c7c6ace55fb79")
            .Build();
        banner.LoadAd(request);

    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("[Admobbanner]->HandleAdLoaded event received.");
        isLoaded = true;
    }

    public void HandleAdFailedToLoad(object sender, EventArgs args)
    {
        print("[Admobbanner]->HandleAdFailedToLoad event received.");
        isLoaded = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("[Admobbanner]->HandleAdOpened event received.");
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received.");
        isLoaded = false;
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("[Admobbanner]->HandleAdClosed event received.");
        isLoaded = false;
        requestInterstitial();
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("[Admobbanner]->HandleAdLeftApplication event received.");
        isLoaded = false;
        requestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// When an ad is loaded, the banner is shown, and the follow-up request returns at once because
    /// isLoaded is still true. Otherwise only a load starts, so the first call after startup shows
    /// nothing and a later call shows the ad.
    /// </summary>
    public void show()
    {

        if(isLoaded)
        {
            banner.Show();
            requestInterstitial();
        }
        else
        {
            requestInterstitial();
        }



    }

    public void Hide()
    {

        banner.Hide();
    }


}
