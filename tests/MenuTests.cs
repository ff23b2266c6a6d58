using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is one static world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests
{
    static GameObject Child (GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject (name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.SetActive (active);
        return go;
    }

    static MainMenuHandler menu;

    static void BuildMenu ()
    {
        GameObject camera = Child (null, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera> ();
        camera.AddComponent<AudioSource> ();
        GameObject canvas = Child (null, "Canvas");
        menu = canvas.AddComponent<MainMenuHandler> ();
        menu.ExitDialogue = Child (canvas, "ExitDialogue");
        menu.UIButtons = new GameObject[4];
        for (int i = 0; i < 4; i++) menu.UIButtons[i] = Child (canvas, "Button" + i, false);
        menu.Loading = Child (canvas, "Loading", false);
        menu.slider = Child (menu.Loading, "Bar");
        menu.slider.AddComponent<Image> ().fillAmount = 0;
        menu.removeadd = Child (canvas, "RemoveAds");
        menu.DiamondsText = Child (canvas, "Diamonds").AddComponent<Text> ();
        menu.CoinsText = Child (canvas, "Coins").AddComponent<Text> ();
    }

    [Fact]
    public void MainMenuShowsTotalsAndBringsButtonsInOneByOne ()
    {
        Host.Reset ();
        PlayerPrefs.SetInt ("Currency", 6300);
        PlayerPrefs.SetInt ("Diamonds", 2);
        PlayerPrefs.SetInt ("removead", 1);
        Host.AddScene ("MainMenu1", BuildMenu);
        Host.Load ("MainMenu1");
        Assert.Equal ("6300", menu.CoinsText.text);
        Assert.Equal ("2", menu.DiamondsText.text);
        Assert.False (menu.removeadd.activeInHierarchy);
        Assert.False (menu.ExitDialogue.activeInHierarchy);
        Host.Frame ();
        Assert.True (menu.UIButtons[3].activeInHierarchy);
        Assert.False (menu.UIButtons[2].activeInHierarchy);
        Host.Run (0.4f);
        Assert.True (menu.UIButtons[2].activeInHierarchy);
        Assert.False (menu.UIButtons[1].activeInHierarchy);
        Host.Run (0.8f);
        Assert.True (menu.UIButtons[0].activeInHierarchy);
        Assert.Empty (Host.Errors);
    }
}
