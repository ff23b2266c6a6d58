// Stand-in for the DOTween kit (DG.Tweening): linear tweens with loops, stepped each frame on
// scaled time by one kept updater object; a tween dies with its target.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum RotateMode { LocalAxisAdd }

    public enum Ease { Linear }

    public class Tween
    {
        internal Object target;
        internal float duration, position;
        internal int loops = 1;
        internal bool playing = true;
        // Puts the target where the tween is at a full position.
        internal Action<float> apply;

        public bool IsPlaying () { return playing && position < Duration (true); }

        // A loop count of -1 loops forever.
        public float Duration (bool includeLoops = true)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        public float fullPosition
        {
            get { return position; }
            set
            {
                position = Math.Min (value, Duration (true));
                apply (position);
            }
        }

        internal void Step (float deltaTime)
        {
            if (IsPlaying ()) fullPosition = position + deltaTime;
        }
    }

    public class Tweener : Tween { }

    public static class TweenShortcuts
    {
        // Adds the angles to localEulerAngles over the duration.
        public static Tweener DORotate (this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = target.localEulerAngles;
            return TweenUpdater.Play (target, duration, p => target.localEulerAngles = start + endValue * (p / duration));
        }

        public static T SetEase<T> (this T tween, Ease ease) where T : Tween { return tween; }

        public static T SetLoops<T> (this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }
    }

    class TweenUpdater : MonoBehaviour
    {
        static TweenUpdater kept;
        readonly List<Tween> tweens = new List<Tween> ();

        internal static Tweener Play (Object target, float duration, Action<float> apply)
        {
            if (!kept)
            {
                GameObject go = new GameObject ("[DOTween]");
                DontDestroyOnLoad (go);
                kept = go.AddComponent<TweenUpdater> ();
            }
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            kept.tweens.Add (tween);
            return tween;
        }

        void Update ()
        {
            foreach (Tween tween in tweens.ToArray ())
                if (!tween.target) tweens.Remove (tween);
                else tween.Step (Time.deltaTime);
        }
    }
}
