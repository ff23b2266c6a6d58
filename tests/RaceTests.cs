/*
 * Plays the registered "HighwayCity 1" race scene through its whole flow: the countdown at the
 * start trigger, timer and score, the finish and jump slow-motion sequences, pickups, pause, scene
 * loads behind the loading bar, control switching, and the coins and diamonds saved to
 * PlayerPrefs. StartRace resets the host, sets LevelNo, loads the scene, and caches the
 * GameManager, its gameplay handler and the tagged player in fields that most tests share.
 * StartRace must therefore run before Touch or CountEnds. Race steps are driven by the player's
 * trigger and collision calls and by Host.Run time steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

public class RaceTests
{
    GameManager gm;
    HR_GamePlayHandler kit;
    GameObject player;

    /// <summary>
    /// Returns null when no object of T exists, since a cast of null succeeds, so a missing manager
    /// only shows up later as a NullReferenceException.
    /// </summary>
    static T Find<T> () where T : Object { return (T)Object.FindObjectOfType (typeof (T)); }

    void StartRace (int level = 1)
    {
        Host.Reset ();
        Scenes.Register ();
        // LevelNo is written before the load so the scene starts with the chosen level.
        PlayerPrefs.SetInt ("LevelNo", level);
        Host.Load ("HighwayCity 1");
        Host.Frame ();
        gm = Find<GameManager> ();
        kit = gm.HR_GamePlay;
        player = GameObject.FindGameObjectWithTag ("Player");
    }

    /// <summary>
    /// Every race event here is the player entering a named trigger, so objects are looked up by
    /// their scene name.
    /// </summary>
    void Touch (string name) { Host.Trigger (GameObject.Find (name), player); }

    // The car reaches the start trigger and the 3-2-1 animation ends.
    void CountEnds ()
    {
        Touch ("StartTrigger");
        Host.Frame ();
        // The countdown holds Time.timeScale at 0, so time steps cannot end it; the message to
        // go321 ends it directly.
        gm.go321.SendMessage ("Function");
    }

    static GameObject Active (string name) { return GameObject.Find (name); }

    [Fact]
    public void StartTriggerFreezesForTheCountAndItsEndStartsTheRace ()
    {
        StartRace ();
        // This controller index is set before the count ends, and it is what the mobile buttons
        // show once the race starts.
        PlayerPrefs.SetInt ("IndexOfController", 1);
        Assert.True (kit.carMoving);
        // Reaching the start trigger freezes time, shows go321 and stops the car, with the race
        // not yet started.
        Touch ("StartTrigger");
        Host.Run (1);
        Assert.Equal (0, Time.timeScale);
        Assert.True (gm.go321.activeInHierarchy);
        Assert.False (kit.carMoving);
        Assert.False (gm.GameStarted);
        // Ending the count restores time scale 1 and starts the race in both managers, swapping
        // the countdown and animation canvas for the gameplay canvas.
        gm.go321.SendMessage ("Function");
        Assert.Equal (1, Time.timeScale);
        Assert.True (gm.GameStarted && kit.gameStarted && kit.carMoving);
        Assert.False (gm.go321.activeInHierarchy);
        Assert.False (gm.AnimationCanvas.activeInHierarchy);
        Assert.True (kit.gameplayCanvas.enabled);
        Assert.Equal (1, Find<RCC_MobileButtons> ().controller);
        Assert.Empty (Host.Errors);
    }

    [Fact]
    public void TimerAndScoreRunAndTimeUpGivesTheWinToTheComputerCar ()
    {
        StartRace ();
        Host.Run (1);
        // The timer shows nothing until the count ends.
        Assert.Equal ("", gm.timerText.text);
        CountEnds ();
        Host.Run (1.5f);
        // Score and timer advance as the race runs: 1.5 seconds in, the timer reads "00:58" and
        // the score reads 27.
        Assert.Equal ("00:58", gm.timerText.text);
        Assert.Equal ("27", gm.scoreText.text);
        Host.Run (59);
        // Once time runs out, the text switches to "00.00" and, with no finish crossed, the
        // computer car ("pc") wins. The lose dialog shows, time stops and no level is unlocked.
        Assert.Equal ("00.00", gm.timerText.text);
        Assert.Equal ("pc", gm.winnerName);
        Assert.True (gm.GameLoseDialogue.activeInHierarchy);
        Assert.False (gm.GameWinDialogue.activeInHierarchy);
        Assert.Equal (0, Time.timeScale);
        Assert.Equal (0, PlayerPrefs.GetInt ("UnlockLevels"));
    }

    [Fact]
    public void FinishLinePlaysSlowMotionThenTheWinnerDialogUnlocksAndAsksRatingsEveryThirdLevel ()
    {
        // Each pass calls StartRace, so levels 1 and 3 run on fresh scenes that differ only in
        // LevelNo.
        foreach (int level in new[] { 1, 3 })
        {
            StartRace (level);
            CountEnds ();
            Host.Run (1);
            Touch ("Finish");
            Host.Frame ();
            // The finish slows time to 0.2, names the player winner, mutes gameplay and swaps the
            // main camera for FinishCam with slow-motion music.
            Assert.Equal (0.2f, Time.timeScale);
            Assert.Equal ("Player", gm.winnerName);
            Assert.True (gm.GameFinished && gm.AnimationCanvas.activeInHierarchy && kit.muted);
            Assert.True (Active ("SlowMotionMusic").GetComponent<AudioSource> ().isPlaying);
            Assert.False (gm.MainCamera.activeInHierarchy);
            Assert.NotNull (Active ("FinishCam"));
            // After 2.6 seconds the second finish camera is up but the dialog is not; after 5.2
            // the win dialog shows, time stops and UnlockLevels becomes level plus one.
            Host.Run (2.6f);
            Assert.NotNull (Active ("FinishCam1"));
            Assert.False (gm.GameWinDialogue.activeInHierarchy);
            Host.Run (2.6f);
            Assert.True (gm.GameWinDialogue.activeInHierarchy);
            Assert.Equal (0, Time.timeScale);
            Assert.Equal (level + 1, PlayerPrefs.GetInt ("UnlockLevels"));
            // The rating dialog appears on level 3 and not on level 1.
            Assert.Equal (level == 3, gm.rateUsDialogue.activeInHierarchy);
        }
    }

    [Fact]
    public void NosBottleBoostsDiamondIsPickedAndACarHitBreaksTheGlass ()
    {
        StartRace ();
        CountEnds ();
        Host.Run (2);
        GameObject bottle = Active ("Nos_Bottle"), diamond = Active ("Diamond");
        Touch ("Nos_Bottle");
        Host.Frame ();
        Assert.True (Find<RCC_MobileButtons> ().nosOn);
        // NOS sets the player's forward velocity to 10 on z.
        Assert.Equal (10, player.GetComponent<Rigidbody> ().velocity.z);
        // Comparing with == uses Unity's overloaded equality, which is true for a destroyed
        // object, so this checks that the bottle was destroyed; Assert.Null would only test the
        // reference.
        Assert.True (bottle == null);
        Assert.NotNull (Active ("Nos_BottleParticle"));
        GameObject computer = GameObject.FindGameObjectWithTag ("Car");
        GameObject glass = computer.transform.Find ("BreakableGlass").gameObject;
        // The diamond hitting the computer car activates its BreakableGlass child, marks it broken
        // and detaches it from the car.
        Host.Collide (diamond, computer);
        Assert.True (glass.activeInHierarchy && glass.GetComponent<BreakableObject> ().broken);
        Assert.Null (glass.transform.parent);
        Touch ("Diamond");
        // Picking the diamond plays pickSound as a one-shot on the SlowMotionMusic source, and the
        // pause dialog then shows the tick instead of the cross.
        Assert.Same (gm.pickSound, Active ("SlowMotionMusic").GetComponent<AudioSource> ().lastOneShot);
        gm.onPause ();
        gm.HandlePausedDialogue ();
        Assert.True (gm.diamondTick.activeInHierarchy);
        Assert.False (gm.diamondCross.activeInHierarchy);
    }

    [Fact]
    public void JumpCameraPlaysSlowMotionWithBlurAndSoundThenReturnsToNormal ()
    {
        StartRace ();
        CountEnds ();
        Host.Run (1.2f);
        ShowJumpCamera jump = Find<ShowJumpCamera> ();
        // The jump trigger runs the same slow-motion pattern as the finish: time at 0.2, main
        // camera and canvas off, gameplay muted, and slow-motion audio in place of the main audio.
        Touch ("JumpTrigger");
        Assert.Equal (0.2f, Time.timeScale);
        Assert.False (kit.gameplayCanvas.enabled || gm.MainCamera.activeInHierarchy);
        Assert.True (kit.muted && jump.slowMoAudioSource.isPlaying && !jump.mainAudioSource.isPlaying);
        Assert.True (jump.JumpCam.activeInHierarchy && jump.JumpCam.GetComponent<MotionBlur> ().enabled);
        // At 2.6 seconds JumpCam, its blur and the arrows are off and JumpCam1 with blur is on; at
        // 5.2 everything returns to normal, time scale 1 included.
        Host.Run (2.6f);
        Assert.False (jump.JumpCam.activeInHierarchy || jump.JumpCam.GetComponent<MotionBlur> ().enabled || jump.Arrows.activeInHierarchy);
        Assert.True (jump.JumpCam1.activeInHierarchy && jump.JumpCam1.GetComponent<MotionBlur> ().enabled);
        Host.Run (2.6f);
        Assert.Equal (1, Time.timeScale);
        Assert.True (gm.MainCamera.activeInHierarchy && kit.gameplayCanvas.enabled && jump.mainAudioSource.isPlaying);
        Assert.False (jump.JumpCam1.activeInHierarchy || jump.JumpCam1.GetComponent<MotionBlur> ().enabled || kit.muted);
        Assert.False (jump.slowMoAudioSource.isPlaying);
    }

    [Fact]
    public void FallingOffTheTrackShowsTheFallDialog ()
    {
        StartRace ();
        CountEnds ();
        Host.Run (1);
        // Falling below the track ends the race with the fall dialog but, unlike the finish and
        // time-up paths, leaves time scale at 1.
        Touch ("GameLose");
        Assert.True (gm.CarBelowTrackDialogue.activeInHierarchy && gm.GameFinished && kit.muted);
        Assert.False (kit.gameplayCanvas.enabled);
        Assert.Equal (1, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume ()
    {
        StartRace ();
        CountEnds ();
        Host.Run (1.5f);
        // Pausing and then showing the dialog freezes time; a further second leaves both timer
        // texts at "00:58", and the cross shows because no diamond was picked.
        gm.onPause ();
        gm.HandlePausedDialogue ();
        Host.Run (1);
        Assert.Equal (0, Time.timeScale);
        Assert.True (gm.pausedDialogue.activeInHierarchy && kit.muted && gm.diamondCross.activeInHierarchy);
        Assert.Equal ("00:58", gm.Timetext.text);
        Assert.Equal ("00:58", gm.timerText.text);
        // Resuming restores time and sound and hides the dialog.
        gm.onResume ();
        Assert.Equal (1, Time.timeScale);
        Assert.False (gm.pausedDialogue.activeInHierarchy || kit.muted);
    }

    [Fact]
    public void HomeRestartAndNextLoadBehindTheLoadingBar ()
    {
        // Level 4 is used so that the next-level step can be seen moving LevelNo to 5.
        StartRace (4);
        gm.onPause ();
        // Restarting from pause puts time back to 1 at once; half a second later the loading bar
        // is partly filled, and after a full second the old scene is gone.
        gm.onRestart ();
        Assert.Equal (1, Time.timeScale);
        Host.Run (0.5f);
        Assert.True (gm.Loading.activeInHierarchy);
        Assert.InRange (gm.slider.GetComponent<Image> ().fillAmount, 0.5f, 0.95f);
        Host.Run (0.5f);
        // This is Unity equality again: the reload destroyed the old GameManager, so gm is fetched
        // anew.
        Assert.True (gm == null);
        gm = Find<GameManager> ();
        Assert.Equal ("HighwayCity 1", Host.Scene);
        // A restart keeps LevelNo; onNext then raises it to 5 and activates child 4 of Levels,
        // counting from 0.
        Assert.Equal (4, PlayerPrefs.GetInt ("LevelNo"));
        gm.onNext ();
        Host.Run (1);
        Assert.Equal (5, PlayerPrefs.GetInt ("LevelNo"));
        Assert.True (Find<GameManager> ().Levels.transform.GetChild (4).gameObject.activeInHierarchy);
        // Home loads the main menu scene, and no errors are logged along the way.
        Find<GameManager> ().OnHomePress ();
        Host.Run (1);
        Assert.Equal ("MainMenu1", Host.Scene);
        Assert.Empty (Host.Errors);
    }

    [Fact]
    public void ControlSchemeSwitchShowsTheOtherButton ()
    {
        StartRace ();
        // The first control button starts hidden; left-right selects controller 1 and shows button
        // 0, while tilt selects controller 0 and shows button 1.
        Assert.False (gm.ControlButtons[0].activeInHierarchy);
        gm.changeToLeftRight ();
        Assert.Equal (1, PlayerPrefs.GetInt ("IndexOfController"));
        Assert.Equal (1, Find<RCC_MobileButtons> ().controller);
        Assert.True (gm.ControlButtons[0].activeInHierarchy);
        Assert.False (gm.ControlButtons[1].activeInHierarchy);
        gm.changeToTilt ();
        Assert.Equal (0, Find<RCC_MobileButtons> ().controller);
        Assert.False (gm.ControlButtons[0].activeInHierarchy);
        Assert.True (gm.ControlButtons[1].activeInHierarchy);
    }

    [Fact]
    public void TutorialImageShowsAfterTwoSecondsForThree ()
    {
        StartRace ();
        // showTutorial records FirstTime at once; the image appears near 2 seconds and hides near
        // 5, so it stays up for about 3.
        gm.showTutorial ();
        Assert.Equal (1, PlayerPrefs.GetInt ("FirstTime"));
        Host.Run (1.9f);
        Assert.False (gm.tutorialImage.activeInHierarchy);
        Host.Run (0.2f);
        Assert.True (gm.tutorialImage.activeInHierarchy);
        Host.Run (2.8f);
        Assert.True (gm.tutorialImage.activeInHierarchy);
        Host.Run (0.2f);
        Assert.False (gm.tutorialImage.activeInHierarchy);
    }

    [Fact]
    public void MotionBlurAndCanvasTurnOnAndOff ()
    {
        StartRace ();
        MotionBlur blur = gm.MainCamera.GetComponent<MotionBlur> ();
        // Both pairs of calls act directly on the main camera's MotionBlur and on the gameplay
        // canvas.
        gm.hideBlur ();
        Assert.False (blur.enabled);
        gm.showBlur ();
        Assert.True (blur.enabled);
        gm.showcanvas ();
        Assert.True (kit.gameplayCanvas.enabled);
        gm.hideCanvas ();
        Assert.False (kit.gameplayCanvas.enabled);
    }

    // The race won: finish line, then the slow motion until the winner dialog.
    void Win ()
    {
        CountEnds ();
        // Six seconds after the finish is more than the 5.2 the slow-motion sequence needs before
        // the win dialog.
        Host.Run (2);
        Touch ("Finish");
        Host.Run (6);
    }

    [Fact]
    public void APickedDiamondIsSavedOnce ()
    {
        StartRace ();
        CountEnds ();
        Host.Run (2);
        // The diamond is picked before the finish; after the win and onNext, the saved count is
        // exactly 1.
        Touch ("Diamond");
        Win ();
        gm.onNext ();
        Host.Run (1);
        Assert.Equal (1, PlayerPrefs.GetInt ("Diamonds"));
    }

    [Fact]
    public void TheRunsCoinsAreSavedOnceThroughFinishAndNext ()
    {
        StartRace ();
        Win ();
        // The win stores the run's coins, between 30 and 50 here; onNext must not add them a
        // second time to Coins or Currency.
        int coins = PlayerPrefs.GetInt ("Coins");
        Assert.InRange (coins, 30, 50);
        gm.onNext ();
        Host.Run (1);
        Assert.Equal (coins, PlayerPrefs.GetInt ("Coins"));
        Assert.Equal (coins, PlayerPrefs.GetInt ("Currency"));
    }

    [Fact]
    public void BoughtCoinsStayAndTheRunsCoinsAreAdded ()
    {
        Host.Reset ();
        Scenes.Register ();
        Host.Load ("LevelSelection");
        Host.Frame ();
        // The purchase is made on the level-selection screen before any race, so Currency holds
        // 6000 before the run's coins are added.
        Find<S_IAP_Handler> ().OnPurchaseSuccess (new Sdkbox.Product { name = "offer1" });
        Find<LevelSelection> ().OnLevelSelect (1);
        Host.Run (1);
        // This path reaches the race through LevelSelection instead of StartRace, so gm and player
        // are set here.
        gm = Find<GameManager> ();
        player = GameObject.FindGameObjectWithTag ("Player");
        CountEnds ();
        Host.Run (2);
        // Going home two seconds in saves the run's coins without a finish, and the main menu
        // shows the summed Currency.
        gm.OnHomePress ();
        Host.Run (1);
        int coins = PlayerPrefs.GetInt ("Coins");
        Assert.InRange (coins, 30, 50);
        Assert.Equal (6000 + coins, PlayerPrefs.GetInt ("Currency"));
        Assert.Equal ((6000 + coins).ToString (), Find<MainMenuHandler> ().CoinsText.text);
    }
}
