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
        Host.AddScene ("MainMenu1", Scenes.BuildMainMenu);
        Host.Load ("MainMenu1");
        MainMenuHandler menu = Find<MainMenuHandler> ();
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
