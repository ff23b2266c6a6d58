/*
 * Builds small scenes from code and checks single prop scripts: fans and wheels, a rotation
 * helper, render queues and hit-driven health, follow cameras, a helicopter that carries a car,
 * event triggers with an area push, and two path-input demos. Load resets the host, registers one
 * scene named "Test" whose contents come from the test's lambda, loads it and steps one frame.
 * Each test therefore starts fresh, and the lambda's captured locals are filled before any
 * assertion runs. Path and Mover put waypoints and a mover with speed 10 together, so movement
 * checks can expect about 10 units a second.
 */
using System;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class PropsTests
{
    /// <summary>
    /// Every object in these scenes goes through here, so the tag stays "Untagged" unless a script
    /// under test needs to branch on it.
    /// </summary>
    static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
    {
        return Scenes.Make (name, parent, true, tag);
    }

    /// <summary>
    /// The frame stepped after loading means the scene has already had one update when the test's
    /// own steps begin, and the fan angles below count that frame.
    /// </summary>
    static void Load (Action build)
    {
        Host.Reset ();
        Host.AddScene ("Test", build);
        Host.Load ("Test");
        Host.Frame ();
    }

    // A serialized private field, set as the scene file would.
    static void Set (object script, string field, object value)
    {
        // Instance and NonPublic find the field only on the script's runtime type; a misspelled
        // name makes GetField return null, so the call throws a NullReferenceException instead of
        // quietly skipping the value.
        script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
    }

    static PathManager Path (params Vector3[] points)
    {
        // Waypoints become children of the path object in argument order, so the first point given
        // is the start of the path.
        PathManager path = Make ("Path").AddComponent<PathManager> ();
        foreach (Vector3 p in points) Make ("Waypoint", path.gameObject).transform.position = p;
        return path;
    }

    static splineMove Mover (GameObject go, PathManager path)
    {
        splineMove move = go.AddComponent<splineMove> ();
        move.pathContainer = path;
        // Speed 10 is what turns one second of Host.Run into the roughly 10-unit moves asserted in
        // the later tests.
        move.speed = 10;
        return move;
    }

    [Fact]
    public void FansTurnOnTheirAxisUntilStoppedAndWheelsTurnTenDegreesAFrame ()
    {
        // All five fans have speed 5 but differ by tag, and one also by name, so the angles below
        // show how each variant picks its axis and starting pose.
        RotateFan[] fans = new RotateFan[5];
        WheelRotate wheels = null;
        Load (() =>
        {
            string[] tags = { "SmallFan", "WindFan", "Tire", "Untagged", "Untagged" };
            for (int i = 0; i < 5; i++)
            {
                // fans[3] is the only one named "Pipe"; it and fans[4] are both untagged, yet
                // fans[4] also ends with x at -90, so the name changes the pose.
                fans[i] = Make (i == 3 ? "Pipe" : "Fan", null, tags[i]).AddComponent<RotateFan> ();
                fans[i].speed = 5;
            }
            wheels = Make ("Car").AddComponent<WheelRotate> ();
            wheels.FrontLeft = Make ("FL").transform;
            wheels.FrontRight = Make ("FR").transform;
            wheels.RearLeft = Make ("RL").transform;
            wheels.RearRight = Make ("RR").transform;
        });
        Host.Frame ();
        // After two frames at speed 5, a fan spinning on z reads 10 degrees; the WindFan turns on
        // x while holding z at 270, and the Tire turns on x.
        Assert.Equal (new Vector3 (0, 0, 10), fans[0].transform.localEulerAngles);
        Assert.Equal (new Vector3 (10, 0, 270), fans[1].transform.localEulerAngles);
        Assert.Equal (new Vector3 (10, 0, 0), fans[2].transform.localEulerAngles);
        Assert.Equal (new Vector3 (0, 0, 10), fans[3].transform.localEulerAngles);
        Assert.Equal (new Vector3 (-90, 0, 10), fans[4].transform.localEulerAngles);
        // Stopping one fan freezes only that instance: fans[0] stays at 10 while fans[3] goes on
        // to 15, one more step of 5.
        fans[0].StopRotation ();
        Host.Frame ();
        Assert.Equal (new Vector3 (0, 0, 10), fans[0].transform.localEulerAngles);
        Assert.Equal (new Vector3 (0, 0, 15), fans[3].transform.localEulerAngles);
        Assert.Equal (new Vector3 (20, 0, 0), wheels.FrontLeft.localEulerAngles);
        Assert.Equal (new Vector3 (20, 0, 0), wheels.RearRight.localEulerAngles);
    }

    [Fact]
    public void RotationHelperKeepsTurningLocalXEveryDuration ()
    {
        RotationHelper helper = null;
        Load (() =>
        {
            helper = Make ("Ring").AddComponent<RotationHelper> ();
            // A 90-degree step per 1-second duration puts x near 90 after one second and near 270
            // after three; each range accepts values a few degrees short of its target.
            helper.rotation = 90;
            helper.duration = 1;
        });
        Host.Run (1);
        Assert.InRange (helper.transform.localEulerAngles.x, 87, 90);
        Host.Run (2);
        Assert.InRange (helper.transform.localEulerAngles.x, 267, 270);
    }

    [Fact]
    public void RenderQueuesAreSetOnTheRenderersOwnMaterialsAndThePlayerStopsColliding ()
    {
        // Both slots share one material, so the checks below can tell the renderer's own copies
        // from the shared asset: slot 0 moves to queue 3000, slot 1 keeps 2000, and the shared
        // material itself stays at 2000.
        Material shared = new Material ();
        Renderer renderer = null;
        GameObject player = null, car = null, rail = null;
        Load (() =>
        {
            GameObject water = Make ("Water");
            renderer = water.AddComponent<Renderer> ();
            renderer.sharedMaterials = new[] { shared, shared };
            water.AddComponent<SetRenderQueue> ();
            rail = Make ("Rail");
            rail.AddComponent<BoxCollider> ();
            rail.AddComponent<IgnoreCollision> ();
            // The same Image serves as the rail's health bar, so its fillAmount is where the hits
            // are read.
            rail.AddComponent<HealthController> ().HealthBar = rail.AddComponent<Image> ();
            player = Make ("Player", null, "Player");
            player.AddComponent<BoxCollider> ();
            car = Make ("Car", null, "Car");
            car.AddComponent<BoxCollider> ();
        });
        Assert.Equal (3000, renderer.materials[0].renderQueue);
        Assert.Equal (2000, renderer.materials[1].renderQueue);
        Assert.Equal (2000, shared.renderQueue);
        Image hits = rail.GetComponent<Image> ();
        Host.Collide (player, rail);
        Host.Collide (player, rail);
        // Two player hits leave 0.95, a drop of 0.05; two car hits then take it to 0.85, a further
        // 0.1, so a car hit costs more than a player hit.
        Assert.Equal (0.95f, hits.fillAmount, 3);
        Host.Collide (car, rail);
        Host.Collide (car, rail);
        Assert.Equal (0.85f, hits.fillAmount, 3);
    }

    [Fact]
    public void MyFollowFollowsAPlayerOnZAndAHelicopterOnY ()
    {
        MyFollow onPlayer = null, onHelicopter = null;
        GameObject player = null, helicopter = null;
        Load (() =>
        {
            player = Make ("Player", null, "Player");
            helicopter = Make ("Helicopter", null, "HeliCopter");
            onPlayer = Make ("Camera").AddComponent<MyFollow> ();
            onPlayer.transform.position = new Vector3 (1, 2, 3);
            // Distance is written through reflection because it is a private field; this camera is
            // given no target, yet it follows the tagged Player.
            Set (onPlayer, "distance", -5f);
            onHelicopter = Make ("HeliCamera").AddComponent<MyFollow> ();
            Set (onHelicopter, "target", helicopter.transform);
            Set (onHelicopter, "distance", 4f);
        });
        player.transform.position = new Vector3 (9, 9, 30);
        helicopter.transform.position = new Vector3 (7, 20, 7);
        Host.Frame ();
        // Only z follows the player: 30 plus the distance of -5 gives 25, while x and y keep the
        // camera's own 1 and 2.
        Assert.Equal (new Vector3 (1, 2, 25), onPlayer.transform.position);
        // The helicopter camera follows on y only: 20 minus 4 gives 16, with x and z left at 0.
        Assert.Equal (new Vector3 (0, 16, 0), onHelicopter.transform.position);
    }

    [Fact]
    public void HelicopterPicksTheCarOnceCarriesItAlongTheNewPathAndDropsIt ()
    {
        PickCar pick = null;
        GameObject car = null;
        PathManager route = null;
        Load (() =>
        {
            GameObject helicopter = Make ("Helicopter");
            helicopter.AddComponent<BoxCollider> ();
            // The helicopter's first path runs along z at height 10; after the pick, its mover is
            // expected to be on route, which runs along x.
            Mover (helicopter, Path (new Vector3 (0, 10, 0), new Vector3 (0, 10, 100)));
            helicopter.AddComponent<ChangeRoute> ();
            pick = helicopter.AddComponent<PickCar> ();
            pick.path = route = Path (new Vector3 (50, 10, 0), new Vector3 (150, 10, 0));
            pick.Positions = Make ("Positions", helicopter);
            Make ("Seat0", pick.Positions).transform.position = new Vector3 (0, -2, 0);
            Make ("Seat1", pick.Positions).transform.position = new Vector3 (0, -3, 0);
            car = Make ("Car", null, "Car");
            car.AddComponent<BoxCollider> ();
        });
        // This is set after loading but before the pick; the expected car y of 7 is the route
        // height of 10 plus Seat1's offset of -3.
        PlayerPrefs.SetInt ("SelectedPlayerCarIndex", 1);
        splineMove move = pick.GetComponent<splineMove> ();
        move.StartMove ();
        Host.Run (1);
        Host.Collide (pick.gameObject, car);
        Assert.True (pick.isPicked);
        Assert.Same (pick.transform, car.transform.parent);
        Assert.Same (route, move.pathContainer);
        Assert.Equal (new Vector3 (50, 7, 0), car.transform.position);
        // A second collision must change nothing because the car is already picked; the next
        // second at speed 10 then carries it about 10 units on from x 50 while y stays at 7.
        Host.Collide (pick.gameObject, car);
        Host.Run (1);
        Assert.InRange (car.transform.position.x, 59, 60);
        Assert.Equal (7, car.transform.position.y);
        // Dropping the car gives it a Rigidbody and disables its collider for 5 seconds: it is
        // still off at 4.9 and on again by 5.1.
        pick.UnParentChild (car);
        Assert.Null (car.transform.parent);
        Assert.NotNull (car.GetComponent<Rigidbody> ());
        Assert.False (car.GetComponent<BoxCollider> ().enabled);
        Host.Run (4.9f);
        Assert.False (car.GetComponent<BoxCollider> ().enabled);
        Host.Run (0.2f);
        Assert.True (car.GetComponent<BoxCollider> ().enabled);
    }

    [Fact]
    public void EventCollisionTriggerFiresAsToggledAndApplyForceStopsNearbyWalkers ()
    {
        EventCollisionTrigger events = null;
        GameObject other = null, near = null, far = null;
        int fired = 0;
        Load (() =>
        {
            events = Make ("Bomb").AddComponent<EventCollisionTrigger> ();
            events.myEvent = new UnityEvent ();
            // Each invocation of myEvent bumps fired, so the count shows which kinds of contact
            // reached it.
            events.myEvent.AddListener (() => fired++);
            other = Make ("Other");
            near = Make ("Near");
            far = Make ("Far");
            foreach (GameObject walker in new[] { near, far })
            {
                walker.AddComponent<navMove> ();
                walker.AddComponent<NavMeshAgent> ();
                walker.AddComponent<BoxCollider> ().isTrigger = true;
                walker.AddComponent<Rigidbody> ();
            }
        });
        Host.Trigger (events.gameObject, other);
        Host.Collide (events.gameObject, other);
        // With both flags at their defaults, a trigger and a collision each fire once.
        Assert.Equal (2, fired);
        // Turning off onTrigger ignores only triggers, so the next collision still fires; once
        // onCollision is off nothing fires, leaving the count at 3.
        events.onTrigger = false;
        Host.Trigger (events.gameObject, other);
        Host.Collide (events.gameObject, other);
        events.onCollision = false;
        Host.Collide (events.gameObject, other);
        Assert.Equal (3, fired);
        // The bomb sits at the origin; the walker 3 units away is inside ApplyForce's reach and
        // the one 8 away is outside it.
        near.transform.position = new Vector3 (3, 0, 0);
        far.transform.position = new Vector3 (8, 0, 0);
        // Near walkers lose both navigation components, stop being triggers and are pushed outward
        // on x and upward; the far walker keeps all three and has no velocity.
        events.ApplyForce (100);
        Assert.False (near.GetComponent<navMove> ().enabled || near.GetComponent<NavMeshAgent> ().enabled);
        Assert.False (near.GetComponent<BoxCollider> ().isTrigger);
        Vector3 push = near.GetComponent<Rigidbody> ().velocity;
        Assert.True (push.x > 0 && push.y > 0);
        Assert.True (far.GetComponent<navMove> ().enabled && far.GetComponent<BoxCollider> ().isTrigger);
        Assert.Equal (0, far.GetComponent<Rigidbody> ().velocity.magnitude);
    }

    [Fact]
    public void CameraInputDemoWaitsOnThePathForUpAndShowsItsInfoOnlyWhilePaused ()
    {
        CameraInputDemo demo = null;
        Load (() =>
        {
            GameObject camera = Make ("Camera");
            Mover (camera, Path (new Vector3 (0, 0, 0), new Vector3 (0, 0, 100)));
            demo = camera.AddComponent<CameraInputDemo> ();
        });
        // The mover waits at the first waypoint until Up is pressed, so a full second leaves it at
        // the origin with the welcome label showing.
        Host.Run (1);
        Assert.Equal (new Vector3 (0, 0, 0), demo.transform.position);
        Assert.Equal (new[] { "Welcome to this customized input example" }, Host.Labels);
        // ShowInformation replaces the label text rather than adding a second label.
        demo.ShowInformation ("Press Up");
        Host.Frame ();
        Assert.Equal (new[] { "Press Up" }, Host.Labels);
        // Pressing Up clears the labels and resumes the path; one more second at speed 10 puts z
        // near 10.
        Host.KeyDown (KeyCode.UpArrow);
        Host.Frame ();
        Host.KeyUp (KeyCode.UpArrow);
        Assert.Empty (Host.Labels);
        Host.Run (1);
        Assert.InRange (demo.transform.position.z, 9, 11);
    }

    [Fact]
    public void PathInputDemoMovesWithTheArrowsClampedAtBothEnds ()
    {
        PathInputDemo demo = null;
        Load (() =>
        {
            GameObject walker = Make ("Walker");
            Mover (walker, Path (new Vector3 (0, 0, 0), new Vector3 (20, 0, 0)));
            walker.AddComponent<Animator> ();
            demo = walker.AddComponent<PathInputDemo> ();
        });
        Animator animator = demo.GetComponent<Animator> ();
        // Holding Right drives forward along the path: one second gives x near 10, an Animator
        // "Speed" of 10 and a yaw of 90, facing +x.
        Host.KeyDown (KeyCode.RightArrow);
        Host.Run (1);
        Assert.InRange (demo.transform.position.x, 9.9f, 10.1f);
        Assert.Equal (10, animator.GetFloat ("Speed"));
        Assert.Equal (90, demo.transform.localEulerAngles.y);
        // Two more seconds would carry it past 20, but the path ends there, so x clamps at 20 and
        // Speed drops to 0 even though the key is still held.
        Host.Run (2);
        Assert.Equal (20, demo.transform.position.x);
        Assert.Equal (0, animator.GetFloat ("Speed"));
        Host.KeyUp (KeyCode.RightArrow);
        // Two frames after switching to Left, the walker faces 270 and Speed is 10 again; three
        // seconds then clamp it at the start, x 0.
        Host.KeyDown (KeyCode.LeftArrow);
        Host.Frame ();
        Host.Frame ();
        Assert.Equal (270, demo.transform.localEulerAngles.y);
        Assert.Equal (10, animator.GetFloat ("Speed"));
        Host.Run (3);
        Assert.Equal (0, demo.transform.position.x);
        Assert.Equal (0, animator.GetFloat ("Speed"));
        // Releasing the key leaves Speed at 0.
        Host.KeyUp (KeyCode.LeftArrow);
        Host.Frame ();
        Assert.Equal (0, animator.GetFloat ("Speed"));
    }
}
