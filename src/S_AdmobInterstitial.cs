/*
 * Holds one persistent AdMob interstitial, loading it ahead of time and showing it when asked.
 * Awake on the first instance builds the InterstitialAd and wires its events, and duplicates
 * destroy themselves. There are two load paths. requestInterstitial skips when the isLoaded flag
 * is set or the ad was never built. LoadInterstitial always issues a request and is used after the
 * ad closes or the user leaves the app. The readiness checks in IsInterstitialLoaded and show ask
 * the SDK directly rather than reading isLoaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class S_AdmobInterstitial : MonoBehaviour
{

	void Start()
	{
	}

    /// <summary>
    /// Creating the component here runs Awake immediately, so a newly created instance already has
    /// its InterstitialAd when it is returned.
    /// </summary>
    public static S_AdmobInterstitial instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_AdmobInterstitial)) as S_AdmobInterstitial;

                if (_instance == null)
                {
                    GameObject g = new GameObject("S_AdmobInterstitial");
                    DontDestroyOnLoad(g);
                    _instance = g.AddComponent<S_AdmobInterstitial>();
                }
            }

            return _instance;
        }
    }

    private	InterstitialAd interstitial;
    private bool instantiated;
    private bool isLoaded;

    public	static	S_AdmobInterstitial	_instance = null;

    // Use this for initialization


    void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_AdmobInterstitial>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }

        // For a duplicate this checks the surviving instance, which is already instantiated, so
        // nothing is rebuilt.
        if(!_instance.instantiated)
        {
            _instance.instantiateInterstitital();
        }
    }

    void instantiateInterstitital()
	{
        string adUnitId = S_AdsSetting.GetInterstitialID();
        print("[AdmobInterstitial]-> instantiateInterstitital ()-ID:" + adUnitId);

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        instantiated = true;

        interstitial.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        interstitial.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        interstitial.OnAdClosed += HandleAdClosing;
        // This handler is attached after HandleAdClosing on the same event, so the flag is cleared
        // first and then LoadInterstitial starts the next ad.
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.OnAdLeavingApplication += HandleAdLeftApplication;

    }

    public void requestInterstitial()
	{
        // Returns early while a loaded ad is held; only the failed, closing, closed and
        // left-application events clear the flag.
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
        interstitial.LoadAd(request);
	}

    /// <summary>
    /// Builds the same request as requestInterstitial but skips both the isLoaded and instantiated
    /// checks. It reloads even when an ad is flagged as loaded, and it relies on interstitial
    /// already being assigned.
    /// </summary>
    public void LoadInterstitial()
    {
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
        interstitial.LoadAd(request);
    }



    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdLoaded event received.");
        isLoaded = true;
    }

    public void HandleAdFailedToLoad(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdFailedToLoad event received.");
        isLoaded = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdOpened event received.");
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received.");
        isLoaded = false;
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdClosed event received.");
        isLoaded = false;
        LoadInterstitial();
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdLeftApplication event received.");
        isLoaded = false;
        LoadInterstitial();
    }

    // Update is called once per frame
    void Update()
	{


    }

    /// <summary>
    /// Reports the SDK's own readiness, which can differ from isLoaded; S_AdsOnClick and
    /// S_AdsOnDisable branch on this value.
    /// </summary>
    public bool IsInterstitialLoaded()
    {
        return interstitial.IsLoaded();
    }

    /// <summary>
    /// After Show, requestInterstitial usually returns at once because isLoaded is still true from
    /// the load event. The close handler's LoadInterstitial then fetches the next ad.
    /// </summary>
    public void show()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            requestInterstitial();
        }
        else
        {
            requestInterstitial();
        }
    }
}
