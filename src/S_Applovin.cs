/*
 * Tracks whether an AppLovin interstitial is ready from the event strings passed to
 * onAppLovinEventReceived. It keeps this in a static flag that S_AdsOnEnable reads before showing
 * one.
 */
using UnityEngine;

public class S_Applovin : MonoBehaviour
{
    public static bool InterstialLoaded = false;

    // Use this for initialization
    void Start()
    {

    }
    

    // Update is called once per frame
    void Update()
    {

    }
	
	void onAppLovinEventReceived(string ev)
	{
        print(ev + "...");
		if(ev.Contains("DISPLAYEDINTER"))
		{
		}
		else if(ev.Contains("HIDDENINTER"))
		{
			// A closed ad clears the flag and preloads the next, so the flag turns true again on
			// the next loaded event.
			InterstialLoaded = false;
			AppLovin.PreloadInterstitial();
		}
		else if(ev.Contains("LOADEDINTER"))
		{
			InterstialLoaded = true;
		}
        else if (ev == "LOADINTERFAILED")
        {
            InterstialLoaded = false;
        }
    }
}
