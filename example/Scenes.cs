/*
 * Builds each scene's objects in code and registers the builders with the host in build order, so
 * a scene's index is its place in Register. Each builder runs inside Host.Load before any script
 * wakes. It fills the public fields of the scene's scripts with objects made through Make, and
 * objects made inactive are not woken at load. The race builder wires the player car, the trigger
 * objects and the cameras to one GameManager and one racing-kit handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds each scene as its scene file would, setting every field that the scripts read, and
/// registers them in build order. The UI of each scene hangs under an object named Canvas.
/// </summary>
public static class Scenes
{
    public static void Register ()
    {
        // Build indices follow this order: Ads 0, MainMenu1 1, LevelSelection 2, MainMenu 3,
        // HighwayCity 1 4.
        Host.AddScene ("Ads", BuildAds);
        Host.AddScene ("MainMenu1", BuildMainMenu);
        Host.AddScene ("LevelSelection", BuildLevelSelection);
        // Level selection's Play loads the racing kit's car-choice scene, which is not in this
        // code: the race is built there too.
        Host.AddScene ("MainMenu", BuildRace);
        Host.AddScene ("HighwayCity 1", BuildRace);
    }

    /// <summary>
    /// Sets the tag, then the parent, then the active flag last. An object made active under an
    /// inactive parent is still inactive in the hierarchy until that parent is shown, as with Bar
    /// under Loading.
    /// </summary>
    public static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject (name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive (active);
        return go;
    }

    static Text Label (string name, GameObject parent)
    {
        return Make (name, parent).AddComponent<Text> ();
    }

    static AudioClip Clip (string name)
    {
        return new AudioClip { name = name };
    }

    // The loading bar's image, empty.
    static GameObject Bar (GameObject loading)
    {
        GameObject bar = Make ("Bar", loading);
        // Starts empty, so a loading bar shows no progress until a script raises fillAmount.
        bar.AddComponent<Image> ().fillAmount = 0;
        return bar;
    }

    static GameObject MakeCamera (string name, bool active = true, string tag = "Untagged")
    {
        GameObject camera = Make (name, null, active, tag);
        camera.AddComponent<Camera> ();
        return camera;
    }

    static GameObject MainCamera ()
    {
        // The MainCamera tag is what Camera.main looks up.
        GameObject camera = MakeCamera ("Main Camera", true, "MainCamera");
        camera.AddComponent<AudioSource> ();
        return camera;
    }

    public static void BuildAds ()
    {
        // The Ads scene has no Canvas and no camera, so Show, which needs an object named Canvas,
        // cannot print it.
        GameObject ads = Make ("Ads");
        ads.AddComponent<S_AdsSetting> ();
        ads.AddComponent<S_CustomeUI> ();
    }

    public static void BuildMainMenu ()
    {
        MainCamera ();
        GameObject canvas = Make ("Canvas");
        MainMenuHandler menu = canvas.AddComponent<MainMenuHandler> ();
        menu.ExitDialogue = Make ("ExitDialogue", canvas);
        string[] buttons = { "Play", "RateUs", "MoreApps", "Exit" };
        menu.UIButtons = new GameObject[buttons.Length];
        // The order fixes each button's index in UIButtons, and all four start inactive.
        for (int i = 0; i < buttons.Length; i++) menu.UIButtons[i] = Make (buttons[i], canvas, false);
        menu.Loading = Make ("Loading", canvas, false);
        menu.slider = Bar (menu.Loading);
        menu.removeadd = Make ("RemoveAds", canvas);
        menu.buttonSound = Clip ("Click");
        menu.CoinsText = Label ("Coins", canvas);
        menu.DiamondsText = Label ("Diamonds", canvas);
    }

    public static void BuildLevelSelection ()
    {
        MainCamera ();
        GameObject canvas = Make ("Canvas");
        LevelSelection levels = canvas.AddComponent<LevelSelection> ();
        levels.Level = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // Names count from 1 while the array counts from 0, so Level[0] is named Level1; each
            // level has a Lock child.
            levels.Level[i] = Make ("Level" + (i + 1), canvas);
            levels.Level[i].AddComponent<Image> ();
            Make ("Lock", levels.Level[i]);
        }
        levels.Loading = Make ("Loading", canvas, false);
        levels.slider = Bar (levels.Loading);
        levels.buttonaudio = Clip ("Click");
        levels.unlockAllButton = Make ("UnlockAll", canvas);
        levels.CoinsText = Label ("Coins", canvas);
        levels.DiamondsText = Label ("Diamonds", canvas);
        // The purchase handler sits on its own root object, outside the Canvas that Show walks. It
        // shares the level selection's Coins and Diamonds labels, so both scripts write to the
        // same two Text components.
        S_IAP_Handler shop = Make ("IAP").AddComponent<S_IAP_Handler> ();
        shop.inAppScreen = Make ("Shop", canvas, false);
        shop.RemoveAdButton = Make ("RemoveAds", canvas);
        shop.CoinsText = levels.CoinsText;
        shop.DiamondsText = levels.DiamondsText;
    }

    public static void BuildRace ()
    {
        GameObject camera = MainCamera ();
        camera.AddComponent<MotionBlur> ();
        camera.AddComponent<MyFollow> ();
        GameObject canvas = Make ("Canvas");
        GameObject hud = Make ("HUD", canvas);
        HR_GamePlayHandler kit = Make ("HR_GamePlayHandler").AddComponent<HR_GamePlayHandler> ();
        // The HUD's Canvas starts disabled, which hides the HUD and all its children from Show
        // until gameplayCanvas is enabled.
        kit.gameplayCanvas = hud.AddComponent<Canvas> ();
        kit.gameplayCanvas.enabled = false;
        Make ("RCC_MobileButtons").AddComponent<RCC_MobileButtons> ();
        AudioSource music = Make ("Music", null, true, "AudioSource").AddComponent<AudioSource> ();
        AudioSource slowMusic = Make ("SlowMotionMusic", null, true, "SlowAudioSource").AddComponent<AudioSource> ();

        GameManager gm = Make ("GameManager", null, true, "GameController").AddComponent<GameManager> ();
        gm.AnimationCanvas = Make ("AnimationCanvas", canvas);
        gm.MainCamera = camera;
        gm.GameWinDialogue = Make ("GameWinDialogue", canvas, false);
        gm.GameLoseDialogue = Make ("GameLoseDialogue", canvas, false);
        gm.CarBelowTrackDialogue = Make ("CarBelowTrackDialogue", canvas, false);
        gm.Levels = Make ("Levels");
        // Fifteen inactive children, Level1 to Level15, under a root outside the Canvas.
        for (int i = 1; i <= 15; i++) Make ("Level" + i, gm.Levels, false);
        gm.Loading = Make ("Loading", canvas, false);
        gm.slider = Bar (gm.Loading);
        gm.pausedDialogue = Make ("PausedDialogue", canvas, false);
        // Tick and cross start inactive, and the Time label, though active itself, is hidden with
        // its inactive PausedDialogue parent.
        gm.diamondTick = Make ("DiamondTick", gm.pausedDialogue, false);
        gm.diamondCross = Make ("DiamondCross", gm.pausedDialogue, false);
        gm.Timetext = Label ("Time", gm.pausedDialogue);
        gm.FailedTextImage = Make ("FailedText", canvas, false);
        gm.rateUsDialogue = Make ("RateUsDialogue", canvas, false);
        gm.go321 = Make ("321", canvas, false);
        gm.go321.AddComponent<StartNow> ();
        gm.tutorialImage = Make ("Tutorial", canvas, false);
        // Index 0 is the tilt button and index 1 the buttons button, the same order as the
        // controller values of RCC_MobileButtons.
        gm.ControlButtons = new[] { Make ("TiltButton", hud), Make ("ButtonsButton", hud) };
        gm.HR_GamePlay = kit;
        gm.coinsText = Label ("Coins", hud);
        gm.timerText = Label ("Timer", hud);
        gm.scoreText = Label ("Score", hud);
        gm.pickSound = Clip ("Pick");
        gm.Mountains = new Material { name = "Mountains" };

        GameObject player = Make ("PlayerCar", null, true, "Player");
        player.AddComponent<BoxCollider> ();
        // The Rigidbody is needed because the kit handler's addNosForce reads it from the object
        // tagged Player, which is also how the example's Touch finds the car.
        player.AddComponent<Rigidbody> ();
        GameObject computer = Make ("ComputerCar", null, true, "Car");
        computer.AddComponent<BoxCollider> ();
        // An inactive breakable child of the computer car, so its script is not woken at load.
        Make ("BreakableGlass", computer, false).AddComponent<BreakableObject> ();

        foreach (string name in new[] { "StartTrigger", "GameLose" })
        {
            GameObject trigger = Make (name);
            trigger.AddComponent<BoxCollider> ().isTrigger = true;
            // The start trigger and the lose trigger get the same script, bound to this scene's
            // GameManager.
            trigger.AddComponent<StopCar> ().gm = gm;
        }
        foreach (string name in new[] { "Nos_Bottle", "Diamond" })
        {
            GameObject pickup = Make (name);
            pickup.AddComponent<BoxCollider> ().isTrigger = true;
            // Each pickup's particle object is an inactive root named after it, such as
            // DiamondParticle.
            pickup.AddComponent<ParticleAnimation> ().HitParticle = Make (name + "Particle", null, false);
        }

        GameObject jump = Make ("JumpTrigger");
        jump.AddComponent<BoxCollider> ().isTrigger = true;
        ShowJumpCamera jumpCameras = jump.AddComponent<ShowJumpCamera> ();
        jumpCameras.MainCam = camera;
        // The jump and finish cameras start inactive, so the example's Find<Camera> keeps giving
        // the main camera until one of them is activated.
        jumpCameras.JumpCam = MakeCamera ("JumpCam", false);
        jumpCameras.JumpCam.AddComponent<MotionBlur> ();
        jumpCameras.JumpCam1 = MakeCamera ("JumpCam1", false);
        jumpCameras.JumpCam1.AddComponent<MotionBlur> ();
        jumpCameras.Arrows = Make ("Arrows");
        jumpCameras.CoroutineWait = 1;
        jumpCameras.mainAudioSource = music;
        jumpCameras.slowMoAudioSource = slowMusic;
        jumpCameras.ac = Clip ("Jump");
        jumpCameras.gm = gm;

        GameObject finish = Make ("Finish");
        finish.AddComponent<BoxCollider> ().isTrigger = true;
        ShowFinshCameras finishCameras = finish.AddComponent<ShowFinshCameras> ();
        finishCameras.MainCam = camera;
        finishCameras.FinishCam = MakeCamera ("FinishCam", false);
        finishCameras.FinishCam1 = MakeCamera ("FinishCam1", false);
        finishCameras.CoroutineWait = 1;
        finishCameras.gm = gm;
    }
}
