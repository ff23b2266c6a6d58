using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

/// <summary>
/// Holds a banner reference but never assigns or uses it; banner access elsewhere goes through
/// S_AdmobBanner.instance.
/// </summary>
public class IXVARO_Ads : MonoBehaviour
{
    private S_AdmobBanner ixvaroBanner;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
