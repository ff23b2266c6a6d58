/*
 * Runs the main menu: it shows the saved diamond and currency totals, hides the remove-ads button
 * once its flag is set, and reveals the menu buttons one at a time. ShowButton and WaitForSecond
 * form a loop over a shared counter, and the exit dialogue restarts that loop when dismissed. Play
 * loads the level-selection scene behind a loading bar, and every button handler plays buttonSound
 * through the main camera's AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuHandler : MonoBehaviour {

    public GameObject ExitDialogue;
    public GameObject[] UIButtons;
    public GameObject Loading,slider;
    public GameObject removeadd;
    public AudioClip buttonSound;
    int buttonCounter;
    public static bool isAgain;
    public Text DiamondsText,CoinsText;
    private void Awake()
    {
        // Time.timeScale is global; the reveal waits use scaled time, so a scale of 0 left from a
        // game scene would stall them.
        Time.timeScale = 1f;
        ExitDialogue.SetActive(false);
        SetCoinsAndDiamonds();
        // A saved value of 1 hides the remove-ads button; any other value, including none, leaves
        // it visible.
        int removead_value = PlayerPrefs.GetInt("removead");
        if(removead_value==1)
        {
            removeadd.SetActive(false);
        }
    }
    void Start()
    {
        // Starts from index 3, so UIButtons needs at least four entries.
        buttonCounter = 3;
        ShowButton(buttonCounter);

    }

    public void ShowButton(int buttonNo)
    {
        // The loop ends when the counter drops below 0; each shown button schedules the next one
        // 0.4 s later, so buttons 3, 2, 1 and 0 appear at 0, 0.4, 0.8 and 1.2 s.
        if (buttonNo >= 0)
        {
            UIButtons[buttonNo].SetActive(true);
            StartCoroutine("WaitForSecond");
        }
    }
    IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(0.4f);
            buttonCounter--;
        ShowButton(buttonCounter);
    }

    public void OnPlayPress()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        
        StartCoroutine("wait_for_loading");
    }
    IEnumerator wait_for_loading()
    {
        yield return null;
        Loading.SetActive(true);
        AsyncOperation ao = SceneManager.LoadSceneAsync("LevelSelection");
        ao.allowSceneActivation = false;

        // Same loading scheme as the game scene: the bar gains 1/40 per frame only after the load
        // reaches 0.9, and the scene activates once the bar is full.
        while (!ao.isDone)
        {
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            if (progress == 1f)
            {
                slider.gameObject.GetComponent<Image>().fillAmount += 1.0f / 40.0f;
            }


            if (slider.gameObject.GetComponent<Image>().fillAmount == 1f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
    public void onExitPress()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        // All menu buttons are hidden behind the exit dialogue; DoNotExitGame reveals them again
        // from index 3.
        foreach(GameObject ui in UIButtons)
        {
            ui.SetActive(false);
        }
        ExitDialogue.SetActive(true);
    }
    public void onRateUsPress()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntgame");
    }
    public void onMoreAppsPress()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void ExitGame()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        Application.Quit();
    }
    public void DoNotExitGame()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        ExitDialogue.SetActive(false);
        buttonCounter = 3;
        ShowButton(buttonCounter);
    }

    public void SetCoinsAndDiamonds()
    {
        int diamondsCount = PlayerPrefs.GetInt("Diamonds");
        if(diamondsCount==0)
        {
            DiamondsText.text = "0";
        }
        else
        {
            DiamondsText.text = diamondsCount.ToString();
        }
        // Coins come from Currency, to which GameManager adds each run's coins.
        CoinsText.text = PlayerPrefs.GetInt("Currency").ToString();
    }
}
