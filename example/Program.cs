/*
 * Plays one scripted session on the host. The scenes are registered, and the first one is loaded
 * and given a frame so its scripts start. After that, each step either calls a public method of a
 * scene script found by type or reports a contact of the player's car. It then runs frames at
 * sixty per second and prints one line through Show. Objects are looked up again at every step
 * because a scene load replaces them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the engine's part (builds and loads the scenes, runs the frames, reports what
/// the car touches and the count's animation event) and plays one session, printing after each
/// step what the player sees.
/// </summary>
public static class Program
{
    static T Find<T> () where T : Object
    {
        // Gives null when no active object of the type exists, and the callers below call a method
        // on the result at once.
        return (T)Object.FindObjectOfType (typeof (T));
    }

    // The scene, the camera, the time scale, then every UI object shown, its children in brackets.
    static void Show (string step)
    {
        Object camera = Find<Camera> ();
        // Every scene passed to Show must have an active object named Canvas, since
        // GameObject.Find gives null otherwise.
        Console.WriteLine ("== " + step + " | " + Host.Scene + " | camera " + (camera ? camera.name : "none")
            + " | time scale " + Time.timeScale + " | " + Visible (GameObject.Find ("Canvas").transform));
    }

    static string Visible (Transform parent)
    {
        List<string> seen = new List<string> ();
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject go = parent.GetChild (i).gameObject;
            Canvas canvas = go.GetComponent<Canvas> ();
            // An inactive object, or one whose Canvas is disabled, is left out together with all
            // its children, so the race HUD stays hidden until its canvas is enabled.
            if (!go.activeInHierarchy || canvas != null && !canvas.enabled) continue;
            Text text = go.GetComponent<Text> ();
            string inside = Visible (go.transform);
            // For example, a visible Loading object holding its Bar prints as Loading [Bar], and a
            // Text adds its string after the name.
            seen.Add (go.name + (text != null ? " " + text.text : "") + (inside.Length > 0 ? " [" + inside + "]" : ""));
        }
        return string.Join (", ", seen);
    }

    static void Touch (string name)
    {
        // The trigger is found by name among active objects and the car by its Player tag, so a
        // pickup that has been deactivated can no longer be touched.
        Host.Trigger (GameObject.Find (name), GameObject.FindGameObjectWithTag ("Player"));
    }

    public static void Main ()
    {
        Scenes.Register ();
        Host.Load ("Ads");
        Host.Frame ();
        Find<S_CustomeUI> ().CallScene ();
        Host.Run (2);
        Show ("Main menu");
        Find<MainMenuHandler> ().OnPlayPress ();
        Host.Run (1.5f);
        Show ("Play: level selection");
        Find<LevelSelection> ().OnLevelSelect (1);
        Host.Run (1.5f);
        Show ("Level 1");
        Touch ("StartTrigger");
        Host.Run (1);
        Show ("Start trigger: 3-2-1");
        Find<GameManager> ().go321.SendMessage ("Function");
        Host.Run (2);
        Show ("Count ends: the race runs");
        Touch ("Nos_Bottle");
        Host.Frame ();
        Show ("NOS bottle");
        Touch ("Diamond");
        Host.Frame ();
        Show ("Diamond");
        Touch ("JumpTrigger");
        Host.Run (1);
        Show ("Jump: slow motion");
        Host.Run (5);
        Show ("Landed");
        Touch ("Finish");
        Host.Run (1);
        Show ("Finish line: slow motion");
        Host.Run (5);
        Show ("Win");
        Find<GameManager> ().onNext ();
        Host.Run (1.5f);
        Show ("Next: level " + PlayerPrefs.GetInt ("LevelNo"));
        Find<GameManager> ().onPause ();
        Find<GameManager> ().HandlePausedDialogue ();
        Host.Frame ();
        Show ("Pause");
        Find<GameManager> ().OnHomePress ();
        Host.Run (2.5f);
        Show ("Home: main menu");
        Console.WriteLine ("Levels unlocked: " + PlayerPrefs.GetInt ("UnlockLevels") + "; errors kept by the host: " + Host.Errors.Count);
    }
}
