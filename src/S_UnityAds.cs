/*
 * Wraps Unity Ads as one persistent component reached through instance. It initialises the SDK
 * with the id from S_AdsSetting and shows plain or rewarded videos. The reward is paid through
 * S_Rewardedvideo only when a rewarded video finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class S_UnityAds : MonoBehaviour {
    private bool instantiated;

    public static S_UnityAds _instance = null;
    /// <summary>
    /// Finds the scene's component or creates a persistent one, so callers always get an instance.
    /// </summary>
    public static S_UnityAds instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_UnityAds)) as S_UnityAds;

                if (_instance == null)
                {
                    GameObject go = new GameObject("S_UnityAds");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<S_UnityAds>();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Keeps the first instance across scene loads and destroys the object of any later copy.
    /// </summary>
    void Awake ()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_UnityAds>();
            print("........."+ _instance);
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
	}
   /// <summary>
   /// Called at startup and again in the no-ad fallbacks of OnCustomeAd. It reads the id copied by
   /// S_AdsSetting, which is empty before that class's first Start.
   /// </summary>
   public void instantiatUnityAd()
    {
        Advertisement.Initialize(S_AdsSetting.GetUnityID());
    }
    /// <summary>
    /// Shows the default placement without checking readiness, so callers check IsUnityAd_available
    /// first.
    /// </summary>
    public void ShowUnityAd()
    {
        Advertisement.Show ();
    }
    public void Load_UnityAd()
    {
        
    }
    /// <summary>
    /// Returns false when the "rewardedVideo" placement is not ready, letting S_Rewardedvideo try
    /// AdMob next. The outcome of a shown video arrives later in HandleShowResult.
    /// </summary>
    public bool ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only Finished pays the reward; skipped or failed views give nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                S_Rewardedvideo.OnVideoReward();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    public bool IsUnityAd_available()
    {
        return (Advertisement.IsReady());
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
