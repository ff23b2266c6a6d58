/*
 * Manages one persistent 280 by 100 native express ad anchored at the bottom right of the screen.
 * The first instance builds the view in Awake and subscribes its events, and duplicates destroy
 * their GameObject. The instance getter creates a persistent object when none exists. An isLoaded
 * flag follows the SDK events. show displays the view only when the flag is set and otherwise
 * starts a load, while hide simply hides the view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class S_AdmobNativeSmall : MonoBehaviour
{

	void Start()
	{
	}

    /// <summary>
    /// AddComponent triggers Awake before the assignment here, so a created instance has its view
    /// built by the time it is returned.
    /// </summary>
    public static S_AdmobNativeSmall instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_AdmobNativeSmall)) as S_AdmobNativeSmall;

                if (_instance == null)
                {
                    GameObject g = new GameObject("S_AdmobNativeSmall");
                    DontDestroyOnLoad(g);
                    _instance = g.AddComponent<S_AdmobNativeSmall>();
                }
            }

            return _instance;
        }
    }

    private	NativeExpressAdView nativeAd;
    private bool instantiated;
    private bool isLoaded;

    public	static	S_AdmobNativeSmall	_instance = null;
    
    void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_AdmobNativeSmall>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }

        if(!_instance.instantiated)
        {
            _instance.instantiateInterstitital();
        }
    }

    void instantiateInterstitital()
	{
        string adUnitId = S_AdsSetting.GetNativeSmallID();
        print("[S_AdmobNativeSmall]-> instantiateInterstitital ()-ID:" + adUnitId);

        // Initialize a NativeExpressAdView.
        nativeAd = new NativeExpressAdView(adUnitId, new AdSize(280, 100), AdPosition.BottomRight);
        instantiated = true;

        nativeAd.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        nativeAd.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        nativeAd.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        nativeAd.OnAdClosed += HandleAdClosing;
        // This handler runs after HandleAdClosing on the same event, so isLoaded is already false
        // when the new load request is made.
        nativeAd.OnAdClosed += HandleAdClosed;
        nativeAd.OnAdLeavingApplication += HandleAdLeftApplication;

    }

    public void requestInterstitial()
	{
        // Skips the request while an ad is loaded, and only logs if Awake has not built the view.
        if (isLoaded)
        {
            return;
        }

        if (!instantiated)
        {
            print("[S_AdmobNativeSmall]-> requestInterstitial () - error not instansiated");
            return;
        }

        print("[S_AdmobNativeSmall]-> requestInterstitial ()");

        // A plain request with no test devices or keywords, unlike the banner and interstitial
        // requests.
        AdRequest request = new AdRequest.Builder()
            .Build();

        nativeAd.LoadAd(request);
	}

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("[S_AdmobNativeSmall]->HandleAdLoaded event received.");
        isLoaded = true;
    }

    public void HandleAdFailedToLoad(object sender, EventArgs args)
    {
        print("[S_AdmobNativeSmall]->HandleAdFailedToLoad event received.");
        isLoaded = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("[S_AdmobNativeSmall]->HandleAdOpened event received.");
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received.");
        isLoaded = false;
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("[S_AdmobNativeSmall]->HandleAdClosed event received.");
        isLoaded = false;
        requestInterstitial();
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("[S_AdmobNativeSmall]->HandleAdLeftApplication event received.");
        isLoaded = false;
        requestInterstitial();
    }

    // Update is called once per frame
    void Update()
	{


    }

    public void hide()
    {
        nativeAd.Hide();
    }

    /// <summary>
    /// Unlike the banner's show, a successful show here does not request another ad; reloading
    /// waits for a close or leave-application event. With no ad loaded, the first call only starts
    /// a load.
    /// </summary>
    public void show()
    {
        if (isLoaded)
        {
            nativeAd.Show();
        }
        else
        {
            requestInterstitial();
        }
    }
}
