/*
 * Applies Sdkbox purchase and restore results by product name. Depending on the product, it
 * removes ads, unlocks all levels through LevelSelection, or adds coins to the "Currency"
 * preference and refreshes the coin and diamond texts. Ad removal hides the native and banner ads
 * and stores "removead" as 1. S_AdsOnEnable and S_AdsSetting check that value before showing or
 * requesting ads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class S_IAP_Handler : MonoBehaviour
{
    static Dictionary<string, int> dd;

    /// <summary>
    /// Overwritten in Start with the first LevelSelection in the scene, or null if none exists.
    /// </summary>
    public LevelSelection ls;
	public GameObject inAppScreen;
    public GameObject RemoveAdButton;
    public Text CoinsText;
    public Text DiamondsText;

    // Use this for initialization
    void Start ()
    {
        ls = FindObjectOfType(typeof(LevelSelection)) as LevelSelection;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
	/// <summary>
	/// Hides the ads already on screen, while the stored flag stops new ones on later enables and
	/// launches.
	/// </summary>
	void OnAdRemove()
    {
        S_AdmobNativeSmall.instance.hide();
        S_AdmobBanner.instance.Hide();
        PlayerPrefs.SetInt("removead", 1);
        if(RemoveAdButton != null)
        {
            RemoveAdButton.SetActive(false);
        }
    }
	/// <summary>
	/// Unlisted product names fall to default and change nothing. Offers 3 to 5 also remove ads;
	/// for example, offer3 adds 20000 to "Currency" and sets "removead".
	/// </summary>
	public void OnPurchaseSuccess(Sdkbox.Product P_name)
    {
        string str = P_name.name.ToString();
        print("succes 1" + str);
        switch (str){
            case "removead":
				OnAdRemove ();
                break;
            case "unlockall":
                print("succes 2" + str);
                ls.unlockAll();
                break;

            case "offer1":
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 6000);
                SetCoinsAndDiamonds();
                inAppScreen.SetActive(false);
                break;

            case "offer2":
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 12000);
                SetCoinsAndDiamonds();
                inAppScreen.SetActive(false);
                break;

            case "offer3":
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 20000);
                SetCoinsAndDiamonds();
                OnAdRemove();
                inAppScreen.SetActive(false);
                break;

            case "offer4":
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 40000);
                SetCoinsAndDiamonds();
                OnAdRemove();
                inAppScreen.SetActive(false);
                break;

            case "offer5":
                PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 80000);
                SetCoinsAndDiamonds();
                OnAdRemove();
                inAppScreen.SetActive(false);
                break;




            default:
                break;
        }
    }
    public void SetCoinsAndDiamonds()
    {
        // An unset key reads as 0, which is shown as "0".
        int temp = (PlayerPrefs.GetInt("Diamonds"));
        if (temp == 0)
        {
            DiamondsText.text = "0";
        }
        else
        {
            DiamondsText.text = temp.ToString();
        }
        CoinsText.text = (PlayerPrefs.GetInt("Currency")).ToString();
    }
    /// <summary>
    /// Only "removead" has an effect on restore; any other name does nothing.
    /// </summary>
    public void OnRestoreSuccess(Sdkbox.Product P_name)
    {
        string str = P_name.name.ToString();
        print("+()+" + str);
        switch (str)
        {
            case "removead":
                OnAdRemove();
                break;
            case "productname2":
                break;
            default:
                break;
        }
    }
    public void OnPurchasingFail(Sdkbox.Product P_name, string str)
    {
        string temp = P_name.name.ToString();
    }
}
