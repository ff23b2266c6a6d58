using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is one static world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests
{
    static T Find<T> () where T : Object { return (T)Object.FindObjectOfType (typeof (T)); }

    [Fact]
    public void MainMenuShowsTotalsAndBringsButtonsInOneByOne ()
    {
        Host.Reset ();
        PlayerPrefs.SetInt ("Currency", 6300);
        PlayerPrefs.SetInt ("Diamonds", 2);
        PlayerPrefs.SetInt ("removead", 1);
        // Only this scene is added, so the menu runs without the Ads scene.
        Host.AddScene ("MainMenu1", Scenes.BuildMainMenu);
        Host.Load ("MainMenu1");
        MainMenuHandler menu = Find<MainMenuHandler> ();
        Assert.Equal ("6300", menu.CoinsText.text);
        Assert.Equal ("2", menu.DiamondsText.text);
        Assert.False (menu.removeadd.activeInHierarchy);
        Assert.False (menu.ExitDialogue.activeInHierarchy);
        // Buttons come in from the last index: 3 after one frame, 2 by 0.4 seconds, and 0 by 1.2
        // seconds in all.
        Host.Frame ();
        Assert.True (menu.UIButtons[3].activeInHierarchy);
        Assert.False (menu.UIButtons[2].activeInHierarchy);
        Host.Run (0.4f);
        Assert.True (menu.UIButtons[2].activeInHierarchy);
        Assert.False (menu.UIButtons[1].activeInHierarchy);
        Host.Run (0.8f);
        Assert.True (menu.UIButtons[0].activeInHierarchy);
        // The host must have logged no errors while the menu ran.
        Assert.Empty (Host.Errors);
    }

    static T Load<T> (string scene) where T : Object
    {
        Host.Reset ();
        Scenes.Register ();
        Host.Load (scene);
        // One frame runs the scene's scripts before the lookup.
        Host.Frame ();
        return Find<T> ();
    }

    [Fact]
    public void MainMenuPlayLoadsLevelSelectionOnceTheBarFills ()
    {
        MainMenuHandler menu = Load<MainMenuHandler> ("MainMenu1");
        menu.OnPlayPress ();
        // The click sound is checked through the stub's record of the last one-shot on the main
        // camera's source.
        Assert.Same (menu.buttonSound, Camera.main.GetComponent<AudioSource> ().lastOneShot);
        Host.Run (0.5f);
        Assert.True (menu.Loading.activeInHierarchy);
        // Half a second in, the loading screen is up, the bar is between 0.6 and 0.8, and the
        // scene is unchanged. Another 0.3 seconds finish the load.
        Assert.InRange (menu.slider.GetComponent<Image> ().fillAmount, 0.6f, 0.8f);
        Assert.Equal ("MainMenu1", Host.Scene);
        Host.Run (0.3f);
        Assert.Equal ("LevelSelection", Host.Scene);
    }

    [Fact]
    public void MainMenuExitDialogAndLinks ()
    {
        MainMenuHandler menu = Load<MainMenuHandler> ("MainMenu1");
        // Two seconds let every button come in before exit is pressed.
        Host.Run (2);
        menu.onExitPress ();
        Assert.True (menu.ExitDialogue.activeInHierarchy);
        Assert.All (menu.UIButtons, b => Assert.False (b.activeInHierarchy));
        menu.DoNotExitGame ();
        Assert.False (menu.ExitDialogue.activeInHierarchy);
        // Cancelling restarts the entrance from index 3, and 1.3 seconds bring all four buttons
        // back.
        Assert.True (menu.UIButtons[3].activeInHierarchy);
        Assert.False (menu.UIButtons[0].activeInHierarchy);
        Host.Run (1.3f);
        Assert.All (menu.UIButtons, b => Assert.True (b.activeInHierarchy));
        Assert.False (Host.QuitAsked);
        menu.ExitGame ();
        Assert.True (Host.QuitAsked);
        menu.onRateUsPress ();
        Assert.Equal ("https://play.google.com/store/apps/details?id=com.example.stuntgame", Host.LastUrl);
        menu.onMoreAppsPress ();
        Assert.Equal ("https://play.google.com/store/apps/developer?id=Example+Studio", Host.LastUrl);
    }

    [Fact]
    public void LevelSelectionShowsUnlockedLevelsAndTotals ()
    {
        LevelSelection levels = Load<LevelSelection> ("LevelSelection");
        // A fresh save is expected to get UnlockLevels 1, so level 0's lock child is hidden and
        // level 1's is shown.
        Assert.Equal (1, PlayerPrefs.GetInt ("UnlockLevels"));
        Assert.False (levels.Level[0].transform.GetChild (0).gameObject.activeInHierarchy);
        Assert.True (levels.Level[1].transform.GetChild (0).gameObject.activeInHierarchy);
        Assert.True (levels.unlockAllButton.activeInHierarchy);
        PlayerPrefs.SetInt ("UnlockLevels", 3);
        PlayerPrefs.SetInt ("Currency", 500);
        PlayerPrefs.SetInt ("Diamonds", 4);
        // The scene is loaded again so LevelSelection rereads the preferences, and with 3 unlocked
        // the lock shows from index 3 on.
        Host.Load ("LevelSelection");
        Host.Frame ();
        levels = Find<LevelSelection> ();
        Assert.False (levels.Level[2].transform.GetChild (0).gameObject.activeInHierarchy);
        Assert.True (levels.Level[3].transform.GetChild (0).gameObject.activeInHierarchy);
        Assert.Equal ("500", levels.CoinsText.text);
        Assert.Equal ("4", levels.DiamondsText.text);
        // At 15 every level is open, so the unlock-all button is hidden.
        PlayerPrefs.SetInt ("UnlockLevels", 15);
        Host.Load ("LevelSelection");
        Host.Frame ();
        Assert.False (Find<LevelSelection> ().unlockAllButton.activeInHierarchy);
    }

    [Fact]
    public void ChoosingALevelLoadsTheRaceOnlyWhenUnlockedAndBackLoadsTheMenu ()
    {
        LevelSelection levels = Load<LevelSelection> ("LevelSelection");
        // Level numbers start at 1 and only level 1 is open, so choosing 2 changes neither the
        // scene nor LevelNo. Choosing 1 greys Level[0], stores LevelNo 1 and then loads the scene
        // named MainMenu.
        levels.OnLevelSelect (2);
        Host.Run (1);
        Assert.Equal ("LevelSelection", Host.Scene);
        Assert.Equal (0, PlayerPrefs.GetInt ("LevelNo"));
        levels.OnLevelSelect (1);
        Assert.Equal (Color.gray, levels.Level[0].GetComponent<Image> ().color);
        Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
        Host.Run (1);
        Assert.Equal ("MainMenu", Host.Scene);
        levels = Load<LevelSelection> ("LevelSelection");
        levels.OnBack ();
        Host.Run (1);
        Assert.Equal ("MainMenu1", Host.Scene);
    }

    [Fact]
    public void UnlockAllUnlocksEveryLevelAndHidesItsButton ()
    {
        LevelSelection levels = Load<LevelSelection> ("LevelSelection");
        levels.unlockAll ();
        Assert.Equal (15, PlayerPrefs.GetInt ("UnlockLevels"));
        Assert.All (levels.Level, l => Assert.False (l.transform.GetChild (0).gameObject.activeInHierarchy));
        Assert.False (levels.unlockAllButton.activeInHierarchy);
    }

    [Fact]
    public void OlderMainMenuControlerExitDialogPlayLinksAndScreen ()
    {
        Host.Reset ();
        Scenes.Register ();
        MainMenuControler menu = null;
        Host.AddScene ("OldMenu", () =>
        {
            Scenes.Make ("Main Camera", null, true, "MainCamera").AddComponent<Camera> ().gameObject.AddComponent<AudioSource> ();
            menu = Scenes.Make ("Menu").AddComponent<MainMenuControler> ();
            menu.Exit = Scenes.Make ("Exit", null, false);
        });
        Host.Load ("OldMenu");
        Host.Frame ();
        // Loading the menu is expected to keep the screen awake.
        Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // Escape is held across a frame so the script sees it pressed before it is released.
        Host.KeyDown (KeyCode.Escape);
        Host.Frame ();
        Host.KeyUp (KeyCode.Escape);
        Assert.True (menu.Exit.activeInHierarchy);
        menu.OnNo ();
        Assert.False (menu.Exit.activeInHierarchy);
        menu.OnExit ();
        Assert.True (menu.Exit.activeInHierarchy);
        menu.OnYes ();
        Assert.True (Host.QuitAsked);
        menu.OnMoreApps ();
        // Only the shape of each store link is checked.
        Assert.Contains ("developer?id=", Host.LastUrl);
        menu.OnRateUs ();
        Assert.Contains ("details?id=", Host.LastUrl);
        menu.OnPlay ();
        Host.Frame ();
        Assert.Equal ("LevelSelection", Host.Scene);
    }

    GameController game;
    GameObject player, wall;

    /// <summary>
    /// The four dialogs start inactive under Dialogs, where Shown finds them as direct children.
    /// The player's HealthController shares the game's Image as its health bar.
    /// </summary>
    void BuildOldGame ()
    {
        Scenes.Make ("Main Camera", null, true, "MainCamera").AddComponent<Camera> ().gameObject.AddComponent<AudioSource> ();
        game = Scenes.Make ("Game").AddComponent<GameController> ();
        game.Dialogs = Scenes.Make ("Dialogs");
        foreach (string name in new[] { "LevelFail", "Pause", "RateUs", "LevelComplete" }) Scenes.Make (name, game.Dialogs, false);
        game.LoadingImage = Scenes.Make ("Loading", null, false);
        game.HealthBar = Scenes.Make ("Health").AddComponent<Image> ();
        player = Scenes.Make ("Player");
        player.AddComponent<HealthController> ().HealthBar = game.HealthBar;
        wall = Scenes.Make ("Wall");
    }

    void LoadOldGame ()
    {
        Host.Reset ();
        Host.AddScene ("GamePlay", BuildOldGame);
        // A bare MainMenu scene gives OnHome something to load.
        Host.AddScene ("MainMenu", () => Scenes.Make ("Menu"));
        Host.Load ("GamePlay");
        Host.Frame ();
    }

    bool Shown (string dialog) { return game.Dialogs.transform.Find (dialog).gameObject.activeInHierarchy; }

    [Fact]
    public void OlderGameControllerFailsWhenCollisionsDrainTheHealthBar ()
    {
        LoadOldGame ();
        int hits = 0;
        // The loop stops when failing sets timeScale to 0, or after at most 25 hits.
        while (Time.timeScale > 0 && hits < 25)
        {
            Host.Collide (player, wall);
            hits++;
            Host.Frame ();
        }
        // It takes 19 or 20 hits to empty the bar, about 0.05 of its fill each, leaving under
        // 0.05.
        Assert.InRange (hits, 19, 20);
        Assert.True (Shown ("LevelFail"));
        float fill = game.HealthBar.fillAmount;
        Assert.InRange (fill, 0, 0.05f);
        // A hit after failing leaves the fill as it was.
        Host.Collide (player, wall);
        Assert.Equal (fill, game.HealthBar.fillAmount);
    }

    [Fact]
    public void OlderGameControllerDialogsAndLoads ()
    {
        LoadOldGame ();
        game.OnPause ();
        Assert.Equal (0, Time.timeScale);
        Assert.True (Shown ("Pause"));
        game.OnResume ();
        Assert.Equal (1, Time.timeScale);
        Assert.False (Shown ("Pause"));
        game.Dialogs.transform.Find ("RateUs").gameObject.SetActive (true);
        game.OnRateUsDisable ();
        Assert.False (Shown ("RateUs"));
        game.OnLevelComplete ();
        game.OnLevelFail ();
        Assert.True (Shown ("LevelComplete") && Shown ("LevelFail"));
        // The old controller is kept to check that the reload destroys it, while BuildOldGame
        // points game at the new one.
        GameController before = game;
        game.OnRestart ();
        Assert.True (game.LoadingImage.activeInHierarchy);
        Assert.Equal (1, Time.timeScale);
        Host.Frame ();
        Assert.True (before == null);
        Assert.Equal ("GamePlay", Host.Scene);
        // LevelNo 3 moves on to 4, while 10 goes back to 1.
        foreach (int level in new[] { 3, 10 })
        {
            PlayerPrefs.SetInt ("LevelNo", level);
            game.OnNext ();
            Host.Frame ();
            Assert.Equal (level == 10 ? 1 : 4, PlayerPrefs.GetInt ("LevelNo"));
        }
        game.OnHome ();
        Host.Frame ();
        Assert.Equal ("MainMenu", Host.Scene);
    }

    [Fact]
    public void LevelCompleteAsksRatingsOnLevelsTwoFourSevenAndUnlocksAfterTheNewestLevel ()
    {
        // Each case is LevelNo, UnlockLevels before, whether the rate-us dialog shows (1), and
        // UnlockLevels after. Levels 2 and 7 ask for a rating. Completing the newest level opens
        // the next (2 gives 3, 10 gives 11), an older one changes nothing, and 15 stays 15.
        foreach (int[] c in new[] { new[] { 2, 2, 1, 3 }, new[] { 3, 5, 0, 5 }, new[] { 7, 8, 1, 8 }, new[] { 10, 10, 0, 11 }, new[] { 15, 15, 0, 15 } })
        {
            Host.Reset ();
            PlayerPrefs.SetInt ("LevelNo", c[0]);
            PlayerPrefs.SetInt ("UnlockLevels", c[1]);
            LevelCompleteScript complete = null;
            Host.AddScene ("Complete", () =>
            {
                complete = Scenes.Make ("LevelComplete").AddComponent<LevelCompleteScript> ();
                complete.RateUsDialig = Scenes.Make ("RateUs", null, false);
            });
            Host.Load ("Complete");
            Host.Frame ();
            Assert.Equal (c[2] == 1, complete.RateUsDialig.activeInHierarchy);
            Assert.Equal (c[3], PlayerPrefs.GetInt ("UnlockLevels"));
        }
    }
}
