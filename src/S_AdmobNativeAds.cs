using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Standalone 280x250 native express ad placed top-right; it requests on Start and after each show.
/// </summary>
public class S_AdmobNativeAds : MonoBehaviour
{
    NativeExpressAdView nativead, shownAd;
    bool nativeLoad;
    // Use this for initialization
    void Start ()
    {
        RequestNativeAd();
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Each call builds a new view and subscribes handlers after LoadAd; the previous view is
    /// destroyed unless it is the one on screen, which goes at the next show.
    /// </summary>
    void RequestNativeAd()
    {
        print("....................");
        if (nativead != null && nativead != shownAd) nativead.Destroy();
        nativeLoad = false;
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        nativead = new NativeExpressAdView(adUnitId, new AdSize(280, 250), AdPosition.TopRight);
        nativead.LoadAd(new AdRequest.Builder().Build());

        nativead.OnAdFailedToLoad += HandleOnAdFailLoaded;
        nativead.OnAdLoaded += HandleOnLoaded;
    }


    private void HandleOnAdFailLoaded(object obj, System.EventArgs args)
    {
        print("Native fail to load");
        nativeLoad = false;
        
    }

    private void HandleOnLoaded(object obj, System.EventArgs args)
    {
        print("Native successfuly loaded");
        nativeLoad = true;
    }

    public void ShowNativeAd()
    {
        if(nativeLoad)
        {
            if (shownAd != null) shownAd.Destroy();
            shownAd = nativead;
            nativead.Show();
            RequestNativeAd();
        }
        else
        {
            RequestNativeAd();
        }
    }
}
