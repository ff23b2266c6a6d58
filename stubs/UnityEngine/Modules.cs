// Stand-in for the engine's audio, camera, rendering, GUI, animation and physics parts: plain
// state with no sound out, no rendering and no physics solver (Host says who touches whom).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play () { isPlaying = true; }

        public void Stop () { isPlaying = false; }

        public void PlayOneShot (AudioClip clip) { lastOneShot = clip; }
    }

    public class Camera : Behaviour
    {
        // The first active camera on an object tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Host.objects.Where (go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
            }
        }
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public int renderQueue = 2000;

        public Material () { }

        /// <summary>
        /// Copies only the name and render queue, unlike Unity, whose copy constructor also copies
        /// the shader and every property.
        /// </summary>
        public Material (Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
        }

        // Nothing renders here.
        public void SetFloat (string propertyName, float value) { }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        bool ownCopies;

        // The first read gives the renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!ownCopies) sharedMaterials = sharedMaterials.Select (m => new Material (m)).ToArray ();
                ownCopies = true;
                return (Material[])sharedMaterials.Clone ();
            }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // The host keeps the last frame's labels.
    public static class GUI
    {
        public static void Box (Rect position, string text) { }

        public static void Label (Rect position, string text) { Host.Labels.Add (text); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

        public void SetFloat (string name, float value) { floats[name] = value; }

        public float GetFloat (string name)
        {
            float value;
            return floats.TryGetValue (name, out value) ? value : 0;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        internal Collision (GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider> ();
        }

        public GameObject gameObject { get; private set; }

        public Collider collider { get; private set; }

        public Transform transform { get { return gameObject.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Pushes away from the centre, less with distance, and lifts by the upward modifier.
        public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            // The push goes straight into velocity and ignores mass, unlike Unity, which applies a
            // force the physics step scales by mass. A radius of 0, which Unity treats as no
            // distance limit, leaves every body away from the centre untouched here.
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            away.y += upwardsModifier;
            velocity = velocity + away.normalized * (explosionForce * (1 - distance / explosionRadius));
        }
    }

    public static class Physics
    {
        internal static readonly List<Collider[]> ignored = new List<Collider[]> ();

        public static void IgnoreCollision (Collider collider1, Collider collider2)
        {
            ignored.Add (new[] { collider1, collider2 });
        }

        internal static bool Ignored (Collider a, Collider b)
        {
            return ignored.Any (p => p[0] == a && p[1] == b || p[0] == b && p[1] == a);
        }

        // The active colliders within the radius.
        public static Collider[] OverlapSphere (Vector3 position, float radius)
        {
            // Distance is measured to each collider's transform position, unlike Unity, which
            // tests the collider's shape against the sphere.
            return Host.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<Collider> ())
                .Where (c => c.enabled && Vector3.Distance (c.transform.position, position) <= radius).ToArray ();
        }
    }
}
