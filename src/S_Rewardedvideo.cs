/*
 * Shows a rewarded video from Unity Ads if one is ready, else from AdMob, else opens a dialog. It
 * also holds the static reward handler that adds 300 coins.
 */
using UnityEngine;

public class S_Rewardedvideo : MonoBehaviour
{

    /// <summary>
    /// Called by S_UnityAds when a rewarded video is watched to the end.
    /// </summary>
    public static void OnVideoReward()
    {
        print(",.,.,.,");
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 300);
    }

    public GameObject NoVideoDialogue;
    public void ShowRewardedVideo()
    {
        if (S_UnityAds.instance.ShowRewardedAd())
        {

        }
        else if (S_AdmobRewardedVideo.instance.Isloaded())
        {
            S_AdmobRewardedVideo.instance.showVideo();
        }
        else
        {
            if(NoVideoDialogue != null)
            {
                NoVideoDialogue.SetActive(true);
            }
        }
    }
}
