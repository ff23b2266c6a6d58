// Stand-in for the AppLovin SDK: no network; its events go by message to the listener object's
// onAppLovinEventReceived. A preloaded interstitial is ready on the next frame; one shown is
// written to the console and counted.
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool loaded;
    public static int shown;

    static AppLovin ()
    {
        Host.reset += () =>
        {
            listener = null;
            loaded = false;
            shown = 0;
        };
    }

    public static void SetUnityAdListener (string gameObjectName) { listener = gameObjectName; }

    public static void SetSdkKey (string sdkKey) { }

    public static void InitializeSdk () { }

    public static void PreloadInterstitial ()
    {
        Host.NextFrame (() =>
        {
            loaded = true;
            Send ("LOADEDINTER");
        });
    }

    public static void ShowInterstitial ()
    {
        if (!loaded) return;
        loaded = false;
        shown++;
        Debug.Log ("AppLovin interstitial shown");
        Send ("DISPLAYEDINTER");
        Send ("HIDDENINTER");
    }

    static void Send (string ev)
    {
        GameObject go = listener == null ? null : GameObject.Find (listener);
        if (go != null) go.SendMessage ("onAppLovinEventReceived", ev);
    }
}
