/*
 * Wraps the Chartboost SDK as one persistent component, reached through instance, that caches and
 * shows interstitials at the default location.
 */
using UnityEngine;
using ChartboostSDK;

public class S_Chartboost : MonoBehaviour {
    private bool instantiated;

    public static S_Chartboost _instance = null;

    /// <summary>
    /// Finds an existing component in the scene or, if there is none, creates a persistent object
    /// holding one, so callers always get an instance.
    /// </summary>
    public static S_Chartboost instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(S_Chartboost)) as S_Chartboost;

                if (_instance == null)
                {
                    GameObject go = new GameObject("S_Chartboost");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<S_Chartboost>();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first instance to wake becomes the singleton and survives scene loads; any later copy
    /// destroys its own object, so one remains.
    /// </summary>
    void Awake()
    {

        if (_instance == null)
        {
            _instance = gameObject.GetComponent<S_Chartboost>();
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    public void requestInterstitial()
    {
        instantiated = true;
        Chartboost.cacheInterstitial (CBLocation.Default);
    }

    /// <summary>
    /// Returns true only when an ad was shown; otherwise it starts caching one for a later call.
    /// OnCustomeAd uses this result to decide whether to fall back.
    /// </summary>
    public bool ShowChartboost()
    {
        print(">>>>>>>");
		if (Chartboost.hasInterstitial(CBLocation.Default))
        {
			Chartboost.showInterstitial(CBLocation.Default);
			return true;
        }
        else
			Chartboost.cacheInterstitial(CBLocation.Default);
		return false;
    }
	/// <summary>
	/// Same show-or-cache step without a result, for callers that do not need to know.
	/// </summary>
	public void ShowChartboostS()
    {
		if (Chartboost.hasInterstitial(CBLocation.Default))
			Chartboost.showInterstitial(CBLocation.Default);
        else
			Chartboost.cacheInterstitial (CBLocation.Default);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
