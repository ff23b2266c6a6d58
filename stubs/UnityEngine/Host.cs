// Stand-in for the engine's own runtime: the scene list, the frame loop with its messages and
// coroutines, the contacts that a physics solver would report, and what the host keeps for the
// example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double until;
            internal int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<Object> destroyQueue = new List<Object> ();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation> ();
        internal static event Action reset;
        internal static bool building;
        internal static int frameCount;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
        static readonly List<Routine> routines = new List<Routine> ();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
        static List<Action> nextFrame = new List<Action> ();
        static string sceneToLoad;

        public static string Scene { get; private set; }
        public static string LastUrl { get; internal set; }
        public static bool QuitAsked { get; internal set; }
        public static readonly List<string> Labels = new List<string> ();
        public static readonly List<string> Errors = new List<string> ();

        // Registers a scene in build order: its index is its place in this list.
        public static void AddScene (string name, Action build)
        {
            scenes.Add (new KeyValuePair<string, Action> (name, build));
        }

        // Loads a scene at once, as at launch: all but the kept objects go, the builder sets up the
        // new ones, and only then do they wake.
        public static void Load (string name)
        {
            int index = scenes.FindIndex (s => s.Key == name);
            foreach (GameObject go in objects.ToArray ())
                if (!Root (go).kept) Remove (go);
            loading.Clear ();
            Scene = name;
            building = true;
            try { scenes[index].Value (); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray ())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.Behaviours ())
                        if (!b.awoken) Enable (b);
        }

        internal static string SceneName (int index)
        {
            if (index >= 0 && index < scenes.Count) return scenes[index].Key;
            Debug.LogError ("Scene with build index " + index + " couldn't be loaded");
            return null;
        }

        internal static bool HasScene (string name)
        {
            if (scenes.Any (s => s.Key == name)) return true;
            Debug.LogError ("Scene '" + name + "' couldn't be loaded: it is not in the build");
            return false;
        }

        internal static void LoadAtFrameEnd (string name)
        {
            if (name != null && HasScene (name)) sceneToLoad = name;
        }

        public static void Frame ()
        {
            frameCount++;
            // Each frame lasts exactly a sixtieth of a second times the time scale, for example
            // 0.005 s at time scale 0.3, and Time.now advances by it; in Unity, deltaTime follows
            // the real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.now += Time.deltaTime;
            List<Action> calls = nextFrame;
            nextFrame = new List<Action> ();
            foreach (Action call in calls) call ();
            foreach (MonoBehaviour b in Live ())
                if (!b.started && Alive (b))
                {
                    b.started = true;
                    Send (b, "Start");
                }
            Phase ("Update");
            foreach (Routine r in routines.ToArray ())
            {
                // A coroutine stops with its object, not with its behaviour's enabled flag.
                bool alive = !r.owner.destroyed && r.owner.gameObject.activeInHierarchy;
                if (alive && (r.frame == frameCount || Time.now < r.until - 1e-6)) continue;
                if (!alive || !Step (r)) routines.Remove (r);
            }
            Phase ("LateUpdate");
            Labels.Clear ();
            Phase ("OnGUI");
            foreach (Object o in destroyQueue.ToArray ())
            {
                GameObject go = o as GameObject;
                if (go != null) Remove (go);
                else
                {
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove ((Component)o);
                }
            }
            destroyQueue.Clear ();
            // An async load completes at the end of the first later frame in which its activation
            // is allowed, taking only the first such load in the list; in Unity, it takes as long
            // as the loading itself.
            AsyncOperation ready = loading.FirstOrDefault (op => op.allowSceneActivation && frameCount > op.frame);
            if (ready != null) sceneToLoad = ready.scene;
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load (name);
                if (ready != null) ready.isDone = true;
            }
            Input.pressed.Clear ();
        }

        // Runs frames for this many unscaled seconds.
        public static void Run (float seconds)
        {
            for (int i = 0; i < Math.Round (seconds * 60); i++) Frame ();
        }

        public static void KeyDown (KeyCode key)
        {
            Input.held.Add (key);
            Input.pressed.Add (key);
        }

        public static void KeyUp (KeyCode key) { Input.held.Remove (key); }

        // OnTriggerEnter on both sides, each with the other's collider.
        public static void Trigger (GameObject trigger, GameObject other)
        {
            // Unity reports a trigger contact only when one collider is a trigger and one of the
            // two objects has a Rigidbody; this sends the message whatever the colliders and
            // bodies are.
            Contact (trigger, "OnTriggerEnter", other.GetComponent<Collider> ());
            Contact (other, "OnTriggerEnter", trigger.GetComponent<Collider> ());
        }

        // OnCollisionEnter both ways, unless the pair is ignored.
        public static void Collide (GameObject a, GameObject b)
        {
            if (Physics.Ignored (a.GetComponent<Collider> (), b.GetComponent<Collider> ())) return;
            // Unity sends OnCollisionEnter only when one side has a Rigidbody; here only an
            // ignored pair is left out.
            Contact (a, "OnCollisionEnter", new Collision (b));
            Contact (b, "OnCollisionEnter", new Collision (a));
        }

        public static void Reset ()
        {
            foreach (GameObject go in objects.ToArray ()) Remove (go);
            scenes.Clear ();
            routines.Clear ();
            nextFrame.Clear ();
            destroyQueue.Clear ();
            loading.Clear ();
            sceneToLoad = Scene = LastUrl = null;
            QuitAsked = false;
            Labels.Clear ();
            Errors.Clear ();
            PlayerPrefs.DeleteAll ();
            Time.now = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.held.Clear ();
            Input.pressed.Clear ();
            Physics.ignored.Clear ();
            if (reset != null) reset ();
        }

        internal static void NextFrame (Action call) { nextFrame.Add (call); }

        internal static GameObject Root (GameObject go)
        {
            return go.transform.parent == null ? go : Root (go.transform.parent.gameObject);
        }

        internal static void Remove (GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--) Remove (go.transform.GetChild (i).gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove (go);
        }

        // Wakes a behaviour once, then enables it when it is enabled.
        internal static void Enable (MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send (b, "Awake");
            }
            if (b.enabled && Alive (b)) Send (b, "OnEnable");
        }

        // Sends OnEnable or OnDisable through the part of the tree whose state changed.
        internal static void Activate (GameObject go, GameObject top, bool value)
        {
            if (go != top && !go.active) return;
            foreach (MonoBehaviour b in go.Behaviours ())
                if (value) Enable (b);
                else if (b.awoken && b.enabled) Send (b, "OnDisable");
            for (int i = 0; i < go.transform.childCount; i++) Activate (go.transform.GetChild (i).gameObject, top, value);
        }

        internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step (r)) routines.Add (r);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Step (Routine r)
        {
            try
            {
                if (!r.body.MoveNext ()) return false;
            }
            catch (Exception e)
            {
                Error (e);
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Any other yielded value, such as another coroutine, resumes on the next frame's
            // coroutine pass, whereas Unity would wait for that coroutine to end.
            r.until = wait == null ? 0 : Time.now + wait.seconds;
            r.frame = frameCount;
            return true;
        }

        internal static void Send (MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Find (b.GetType (), message);
            if (m == null) return;
            try { m.Invoke (b, m.GetParameters ().Length == 0 ? null : args); }
            catch (Exception e) { Error (e is TargetInvocationException ? e.InnerException : e); }
        }

        // Finds a message by name, public or private, on the script or its bases.
        internal static MethodInfo Find (Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue (key, out m))
            {
                for (Type t = type; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault (x => x.Name == name);
                methods[key] = m;
            }
            return m;
        }

        static void Error (Exception e)
        {
            Debug.LogError (e.GetType ().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        static bool Alive (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Live ()
        {
            return objects.Where (go => go.activeInHierarchy).SelectMany (go => go.Behaviours ()).Where (b => b.enabled).ToList ();
        }

        static void Phase (string message)
        {
            foreach (MonoBehaviour b in Live ())
                if (b.started && Alive (b)) Send (b, message);
        }

        static void Contact (GameObject go, string message, object arg)
        {
            if (go.activeInHierarchy)
                foreach (MonoBehaviour b in go.Behaviours ()) Send (b, message, arg);
        }
    }
}
