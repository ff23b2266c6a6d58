// Stand-in for the engine's value types, clock, saved settings, input, screen, application and
// log (Vector3, Quaternion, Color, Rect, Mathf, Time, PlayerPrefs, Input, Screen, Application,
// Debug), its yield instruction and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

        /// <summary>
        /// Any nonzero length normalizes here, while Unity gives a zero vector for lengths below
        /// 0.00001.
        /// </summary>
        public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : this; } }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

        public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
    }

    /// <summary>
    /// A quaternion here holds only Euler angles, unlike Unity's, which stores x, y, z and w
    /// components.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public Quaternion (Vector3 eulerAngles) { this.eulerAngles = eulerAngles; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color (1, 1, 1, 1); } }

        public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
    }

    // Nothing is drawn, so a GUI rectangle holds nothing.
    public struct Rect
    {
        public Rect (float x, float y, float width, float height) { }
    }

    public static class Mathf
    {
        public static int FloorToInt (float f) { return (int)Math.Floor (f); }

        public static float Clamp01 (float value) { return Clamp (value, 0, 1); }

        public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    // A frame is 1/60 s; time and deltaTime are scaled by timeScale.
    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float timeScale = 1;

        public static float time { get { return (float)now; } }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

        public static int GetInt (string key)
        {
            int value;
            return ints.TryGetValue (key, out value) ? value : 0;
        }

        public static void SetInt (string key, int value) { ints[key] = value; }

        public static void DeleteAll () { ints.Clear (); }
    }

    public enum KeyCode { Escape, UpArrow, RightArrow, LeftArrow }

    // Host.KeyDown and KeyUp press and release keys; a key pressed between frames is down for
    // the next frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();

        public static bool GetKey (KeyCode key) { return held.Contains (key); }

        public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, where these report the real screen size.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>
        /// The URL is only logged and kept on the host, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL (string url)
        {
            Debug.Log ("Open URL: " + url);
            Host.LastUrl = url;
        }

        /// <summary>
        /// Only logs and flags the request to the host, where Unity would close the player.
        /// </summary>
        public static void Quit ()
        {
            Debug.Log ("Quit");
            Host.QuitAsked = true;
        }

        public static void LoadLevel (string name) { Host.LoadAtFrameEnd (name); }

        public static void LoadLevel (int index) { Host.LoadAtFrameEnd (Host.SceneName (index)); }
    }

    // Writes to the console; the host keeps the errors.
    public static class Debug
    {
        public static void Log (object message) { Console.WriteLine (message); }

        public static void LogError (object message)
        {
            Console.WriteLine ("Error: " + message);
            Host.Errors.Add (message.ToString ());
        }
    }

    // Counts scaled time: it never ends while timeScale is 0.
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds (float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal readonly string scene;
        internal readonly int frame = Host.frameCount;
        public bool allowSceneActivation;

        internal AsyncOperation (string scene) { this.scene = scene; }

        public bool isDone { get; internal set; }

        // Ready, as held at 0.9, from the frame after the load began.
        public float progress { get { return isDone ? 1 : Host.frameCount > frame ? 0.9f : 0; } }
    }

    public class SerializeField : Attribute { }

    [AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute (string header) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu (string menuName) { }
    }

    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type required;

        public RequireComponent (Type required) { this.required = required; }
    }
}
