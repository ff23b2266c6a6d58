// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call; Host runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator == (Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b) { return !(a == b); }

        public static implicit operator bool (Object o) { return o != null; }

        public override bool Equals (object other) { return ReferenceEquals (this, other); }

        public override int GetHashCode () { return base.GetHashCode (); }

        public static void Destroy (Object obj) { Host.destroyQueue.Add (obj); }

        public static void DontDestroyOnLoad (Object target)
        {
            // A child object's root is marked as kept here, while Unity accepts only root objects
            // and warns for others.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Host.Root (go).kept = true;
        }

        public static Object FindObjectOfType (Type type)
        {
            foreach (GameObject go in Host.objects.ToArray ())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType (c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component> ();
        public readonly Transform transform;

        public GameObject (string name)
        {
            this.name = name;
            transform = new Transform ();
            transform.gameObject = this;
            components.Add (transform);
            Host.objects.Add (this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive (bool value)
        {
            if (active == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            active = value;
            if (parentActive && !Host.building) Host.Activate (this, this, value);
        }

        public T GetComponent<T> ()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default (T);
        }

        public T AddComponent<T> () where T : Component
        {
            return (T)Add (typeof (T));
        }

        internal Component Add (Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
                if (!components.Any (r.required.IsInstanceOfType)) Add (r.required);
            Component c = (Component)Activator.CreateInstance (type, true);
            c.gameObject = this;
            components.Add (c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !Host.building && activeInHierarchy) Host.Enable (b);
            return c;
        }

        internal IEnumerable<MonoBehaviour> Behaviours () { return components.OfType<MonoBehaviour> ().ToArray (); }

        public static GameObject FindGameObjectWithTag (string tag)
        {
            return Host.objects.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject Find (string name)
        {
            // Only whole names match here, while Unity also reads a name containing '/' as a path
            // through the hierarchy.
            return Host.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
        }

        public void SendMessage (string methodName, object value = null)
        {
            foreach (MonoBehaviour b in Behaviours ()) Host.Send (b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeInHierarchy) Host.Send (b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine (IEnumerator routine) { Host.StartCoroutine (this, routine); }

        public void StartCoroutine (string methodName, object value = null)
        {
            System.Reflection.MethodInfo m = Host.Find (GetType (), methodName);
            Host.StartCoroutine (this, (IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }));
        }

        public static void print (object message) { Debug.Log (message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform> ();
        Vector3 localPosition;
        // Rotation and localEulerAngles are one stored Euler rotation.
        public Vector3 localEulerAngles;

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove (this);
                parentTransform = value;
                if (value != null) value.children.Add (this);
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the parent's position plus the local one, with no parent rotation
            // or scale, both of which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion (localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild (int index) { return children[index]; }

        /// <summary>
        /// Only direct children whose name matches exactly are found here, while Unity also follows
        /// '/'-separated paths to deeper descendants.
        /// </summary>
        public Transform Find (string childName) { return children.FirstOrDefault (c => c.name == childName); }
    }
}
