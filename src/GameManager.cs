/*
 * Runs one race level: Awake shows the level for the saved level number, and the class keeps the
 * run's timer and score and saves earnings to PlayerPrefs. StopCar freezes time and shows the
 * countdown, and startGame starts the clock and score. The run ends when ShowFinshCameras names a
 * winner and calls showWinner, or when the 60-second timer runs out and Update names "pc".
 * FinishGame and the scene-leaving handlers save coins and diamonds through SetDiamondsAndCoins,
 * which clears what it saved. Pauses, the countdown and result dialogues set Time.timeScale to 0;
 * startGame, onResume and the scene-leaving handlers set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public bool DropCar;
    public bool GameStarted;
    public bool GameFinished;
    public GameObject AnimationCanvas, MainCamera, GameWinDialogue, GameLoseDialogue, CarBelowTrackDialogue, Levels, Loading, slider, pausedDialogue, FailedTextImage,rateUsDialogue;
    public GameObject go321;
    public GameObject diamondTick, diamondCross;
    public GameObject tutorialImage;
    public GameObject[] ControlButtons;
    public HR_GamePlayHandler HR_GamePlay;
    public string winnerName;
    /// <summary>
    /// Level number as stored under the LevelNo key; it is 1-based, since Awake activates child
    /// LevelNo - 1 of Levels.
    /// </summary>
    int LevelNo;
    public Text coinsText, Timetext, scoreText, timerText;
    int diamondsCount;
    bool diamondPicked, imageOnRepeat, timeUp;
    /// <summary>
    /// Seconds left in the run: 60 at Start, lowered by scaled delta time once GameStarted is set,
    /// so a time scale of 0 stops it and a scale of 0.2 makes it run five times slower.
    /// </summary>
    float timeVAL;
    /// <summary>
    /// Score for the run as a float: it grows by 0.3 each frame of play, so 200 frames give 60, and
    /// only its whole part is saved.
    /// </summary>
    float coinsCount;
    private RCC_MobileButtons rccButtons;
    public AudioClip pickSound;
    public Material Mountains;
    // Use this for initialization

    private void Awake()
    {
        RenderSettings.skybox = Mountains;
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * 2);
        LevelNo = PlayerPrefs.GetInt("LevelNo");
        // Level 3 activates child index 2, so the saved value must lie between 1 and the number of
        // children of Levels.
        Levels.gameObject.transform.GetChild(LevelNo - 1).gameObject.SetActive(true);
    }

    void Start () {

        
        winnerName = null;
        GameFinished = false;
        timeVAL = 60;
        diamondPicked = false;
        MainCamera.SetActive(true);
	
		    rccButtons = FindObjectOfType(typeof(RCC_MobileButtons)) as RCC_MobileButtons;
        EnableControlButton();
        MoveCar();
    }
	
	// Update is called once per frame
	void Update () {
        if (GameStarted && !GameFinished)
        {
             coinsCount += 0.3f;
        }
        // Until the countdown has hit zero it keeps ticking; after that, the first frame with the
        // run still open names "pc" as winner, which showWinner treats as a loss because it is not
        // "Player".
        if (!timeUp)
        {
            showTimer();
        }
        else if (!GameFinished)
        {
            winnerName = "pc";
            FinishGame();
            showWinner();
        }
	}

    public void showTimer()
    {
        if(GameStarted)
        {
            timeVAL -= Time.deltaTime;
                // Example: 59.7 s left gives 0 minutes and 59 seconds, shown as 00:59.
                int minutes = Mathf.FloorToInt(timeVAL / 60);
                int seconds = Mathf.FloorToInt(timeVAL - minutes * 60);
                string textvalue = string.Format("{0:00}:{1:00}", minutes, seconds);

                // Both parts floor to zero once less than one second remains, so the run ends as
                // timeVAL drops below 1, not at 0.
                if (minutes == 0 && seconds == 0)
                {
                    timerText.text = "00.00";
                    timeUp = true;
                }
                else
                {
                    timerText.text = textvalue;
                }
        }
        

    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the label shows this frame's total; f0 rounds, so
        // 30.6 shows as 31 while 30 is what gets saved.
        scoreText.text =coinsCount.ToString("f0");
    }

    public void EnableControlButton()
    {
        // Index 0 is tilt and 1 is left-right, as set by changeToTilt and changeToLeftRight; the
        // button matching the active scheme is hidden and every other one is shown, so only
        // switches to another scheme are offered. With no saved value the index is 0.
        int controller = PlayerPrefs.GetInt("IndexOfController");
        for (int i = 0; i < ControlButtons.Length; i++)
        {
            if (i == controller)
            {
                ControlButtons[i].SetActive(false);
            }
            else
            {
                ControlButtons[i].SetActive(true);
            }
        }
    }

    public void changeToTilt()
    {
        PlayerPrefs.SetInt("IndexOfController", 0);
        rccButtons.ChangeController(0);
        EnableControlButton();
    }

    public void changeToLeftRight()
    {
        PlayerPrefs.SetInt("IndexOfController", 1);
        rccButtons.ChangeController(1);
        EnableControlButton();
    }

    public void startGame()
    {
        // Lifts the freeze set by StopCar before the countdown, then starts the timer and score by
        // setting GameStarted, and reapplies the saved control scheme.
        Time.timeScale = 1f;
		GameStarted = true;
        rccButtons.ChangeController(PlayerPrefs.GetInt("IndexOfController"));
        HR_GamePlay.StartGame();
        showMaincanvas();
        go321.SetActive(false);
        MoveCar();
    }

    public void Go321()
    {
        go321.SetActive(true);
    }

    public void showTutorial()
    {
        // Marks the tutorial as seen; the image appears 2 s later and hideTutorial hides it 3 s
        // after that, both in scaled time.
        PlayerPrefs.SetInt("FirstTime", 1);
        StartCoroutine("show_Tutorial_Image");
    }

    IEnumerator show_Tutorial_Image()
    {
        yield return new WaitForSeconds(2f);
        tutorialImage.SetActive(true);
        hideTutorial();
    }

    public void hideTutorial()
    {
        StartCoroutine("hide_Tutorial_Image");
    }

    IEnumerator hide_Tutorial_Image()
    {
        yield return new WaitForSeconds(3f);
        tutorialImage.SetActive(false);
    }

    public void showMaincanvas()
    {
        MainCamera.SetActive(true);
        AnimationCanvas.SetActive(false);
        HR_GamePlay.gameplayCanvas.enabled = true;
    }

    /// <summary>
    /// Adds this run's coins and diamond to the saved totals; a later call adds only what was
    /// earned since.
    /// </summary>
    public void FinishGame()
    {
        DisableAllAudioSources();
        AnimationCanvas.SetActive(true);
        // GameFinished stops the coin count and keeps Update's time-up branch from finishing the
        // run a second time.
        GameFinished = true;
        HR_GamePlay.gameplayCanvas.enabled = false;
        SetDiamondsAndCoins();
    }

    public void hideCanvas()
    {
        HR_GamePlay.gameplayCanvas.enabled = false;
    }

    public void showcanvas()
    {
        HR_GamePlay.gameplayCanvas.enabled = true;
    }

    IEnumerator waitforseconds()
    {
        yield return new WaitForSeconds(5);
    }

    public void DisableAllAudioSources()
    {
        HR_GamePlay.Mute();
    }

    public void EnableAllAudioSources()
    {
        HR_GamePlay.UnMute();
    }

    public void MoveCar()
    {
        HR_GamePlay.MoveCar();
    }

    public void PauseCar()
    {
        HR_GamePlay.StopCar();
    }

    public void showWinner()
    {
        if (winnerName.Equals("Player"))
        {
            // Levels 3, 6, 9 and so on also show the rate-us dialogue on a win.
            if (LevelNo % 3 == 0) //rate us for every 3 levels
            {
                rateUsDialogue.SetActive(true);
            }
            GameWinDialogue.SetActive(true);
            // Level 15 unlocks nothing further; onNext also stops there.
            if (LevelNo < 15)
            {
                UnlockNext();
            }
            // Freezes the scene behind the dialogue; the handlers that leave the scene set the
            // scale back to 1.
            Time.timeScale = 0f;
        }
        else
        {
            GameLoseDialogue.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void UnlockNext()
    {
        int unlockValue = PlayerPrefs.GetInt("UnlockLevels");
        // Only raises the unlock mark: with LevelNo 4 a saved 3 becomes 5, while a saved 7 stays.
        if (unlockValue < LevelNo + 1)
        {
            PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("LevelNo") + 1);
        }
    }

    public void CarBelowTrack()
    {
            // Ends the run and saves earnings without naming a winner or freezing time; this
            // dialogue stands in place of the win or lose result.
            FinishGame();

            CarBelowTrackDialogue.SetActive(true);
    }

    public void OnHomePress()
    {
        // Time.timeScale is global and carries into the next scene, so the freeze from the result
        // or pause dialogue is lifted before leaving; earnings are saved before the load starts.
        Time.timeScale = 1f;
        SetDiamondsAndCoins();
        StartCoroutine("wait_for_Home");
    }

    IEnumerator wait_for_Home()
    {
        yield return null;
        Loading.SetActive(true);
        AsyncOperation ao = SceneManager.LoadSceneAsync("MainMenu1");
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // With activation held back, the load progress stops at 0.9, which the division maps
            // to 1. Only then does the bar gain 1/40 per frame, so it fills about 40 frames after
            // loading ends; fillAmount is clamped at 1, so the equality is reached, activation is
            // allowed and isDone can become true.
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

    public void onRestart()
    {
        Time.timeScale = 1f;
        SetDiamondsAndCoins();
        StartCoroutine("wait_for_Restart");
    }

    IEnumerator wait_for_Restart()
    {
        yield return null;
        Loading.SetActive(true);
        // Reloads the race scene with LevelNo left as saved, so the same level comes back; the
        // loading bar works as in wait_for_Home.
        AsyncOperation ao = SceneManager.LoadSceneAsync("HighwayCity 1");
        ao.allowSceneActivation = false;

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

    public void onNext()
    {
        // Past level 15 there is no next level, so the button does nothing.
        if (LevelNo < 15)
        {
            Time.timeScale = 1f;
            SetDiamondsAndCoins();
            StartCoroutine("wait_for_Next");
        }
    }

    IEnumerator wait_for_Next()
    {
        yield return null;

        Loading.SetActive(true);
        // The saved level is raised before the load, so the new scene's Awake shows the next
        // level: 4 becomes 5 and child index 4 is activated.
        LevelNo = PlayerPrefs.GetInt("LevelNo") + 1;
        PlayerPrefs.SetInt("LevelNo", LevelNo);
        AsyncOperation ao = SceneManager.LoadSceneAsync("HighwayCity 1");
        ao.allowSceneActivation = false;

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

    public void onPause()
    {
        // GameStarted stays set, so onResume continues the same run; meanwhile the timer stands
        // still because scaled delta time is zero.
        DisableAllAudioSources();
        Time.timeScale = 0f;
        pausedDialogue.SetActive(true);
    }

    public void HandlePausedDialogue()
    {
        // Tick once any diamond has been picked since Start, cross otherwise.
        if(diamondPicked)
        {
            diamondTick.SetActive(true);
            diamondCross.SetActive(false);
        }
        else
        {
            diamondCross.SetActive(true);
            diamondTick.SetActive(false);
        }

        // Same format as the running timer, for example 42.7 s shows as 00:42.
        int minutes = Mathf.FloorToInt(timeVAL / 60);
        int seconds = Mathf.FloorToInt(timeVAL - minutes * 60);
        string textvalue = string.Format("{0:00}:{1:00}", minutes, seconds);
        Timetext.text =textvalue;
    }

    public void onResume()
    {
        EnableAllAudioSources();
        Time.timeScale = 1f;
        pausedDialogue.SetActive(false);
    }

    public void showBlur()
    {
        MainCamera.gameObject.GetComponent<MotionBlur>().enabled = true;
    }

    public void hideBlur()
    {
        MainCamera.gameObject.GetComponent<MotionBlur>().enabled = false;
    }

    public void SetDiamondsAndCoins()
    {
        // After a save diamondsCount is 0, so a repeat call adds no diamonds.
        if (diamondPicked)
        {
            PlayerPrefs.SetInt("Diamonds", PlayerPrefs.GetInt("Diamonds") + diamondsCount);
        }
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (int)coinsCount);
        // Currency, the total the menus show and the shop adds to, gains the run's coins too.
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + (int)coinsCount);
        // Once added, the run's counts are spent.
        diamondsCount = 0;
        // Keeps the fraction: with coinsCount at 30.6, Coins and Currency each gain 30 and 0.6 is
        // carried to the next save.
        coinsCount -= (int)coinsCount;
    }

    public void IncreaseDiamond()
    {
        diamondPicked = true;
        // Called by a Diamond pickup; the count is held until SetDiamondsAndCoins adds it to the
        // saved total.
        diamondsCount++;
    }
}
