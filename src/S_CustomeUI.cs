/*
 * UI button handlers that load scene index 1 or open store pages built from the values
 * S_AdsSetting holds.
 */
using UnityEngine;

public class S_CustomeUI : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void CallScene()
    {
        Application.LoadLevel(1);
    }

    public void OnRateUs()
    {
        // The bundle id stays empty until S_AdsSetting has run its first Start.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + S_AdsSetting.GetBundleId());
    }
    public void OnMoreApps()
    {
        Application.OpenURL(S_AdsSetting.GetMoreAppsLink());
    }
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

}
