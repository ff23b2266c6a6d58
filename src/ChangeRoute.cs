using UnityEngine;
using SWS;

/// <summary>
/// Puts the route mover on this object on a new path and starts it; PickCar calls it once the
/// helicopter has picked up the car.
/// </summary>
public class ChangeRoute : MonoBehaviour {

    public void ChangeTheRoute(PathManager path)
    {
        GetComponent<splineMove>().SetPath(path);
    }
}
