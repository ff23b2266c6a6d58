// Stand-in for the Simple Waypoint System kit (SWS): a path whose waypoints are its children, a
// mover that plays a linear tween along it facing along each segment, and the nav walker's Stop.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        public Tweener tween;

        // Plays from the first waypoint to the last; the duration is the length over the speed.
        public void StartMove ()
        {
            if (tween != null) tween.playing = false;
            List<Vector3> points = new List<Vector3> ();
            for (int i = 0; i < pathContainer.transform.childCount; i++) points.Add (pathContainer.transform.GetChild (i).position);
            float length = 0;
            for (int i = 1; i < points.Count; i++) length += Vector3.Distance (points[i - 1], points[i]);
            transform.position = points[0];
            tween = TweenUpdater.Play (transform, length / speed, p =>
            {
                Vector3 direction;
                transform.position = PointAt (points, p * speed, out direction);
                // Yaw from x and z, pitch from y.
                double flat = System.Math.Sqrt (direction.x * direction.x + direction.z * direction.z);
                transform.localEulerAngles = new Vector3 ((float)(-System.Math.Atan2 (direction.y, flat) * 180 / System.Math.PI), (float)(System.Math.Atan2 (direction.x, direction.z) * 180 / System.Math.PI), 0);
            });
        }

        // Also gives the direction of the segment the point lies on.
        static Vector3 PointAt (List<Vector3> points, float distance, out Vector3 direction)
        {
            direction = new Vector3 ();
            for (int i = 1; i < points.Count; i++)
            {
                direction = points[i] - points[i - 1];
                float segment = direction.magnitude;
                if (distance <= segment) return points[i - 1] + direction * (segment > 0 ? distance / segment : 0);
                distance -= segment;
            }
            return points[points.Count - 1];
        }

        public void Pause () { tween.playing = false; }

        public void Resume () { tween.playing = true; }

        public void SetPath (PathManager newPath)
        {
            pathContainer = newPath;
            StartMove ();
        }
    }

    public class navMove : MonoBehaviour
    {
        // Ends the walk: a stopped walker no longer runs.
        public void Stop () { enabled = false; }
    }
}
