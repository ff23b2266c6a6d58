// Stand-in for the racing kit's game-play handler (HR): the race's canvas and the states that the
// game manager switches.
using UnityEngine;

public class HR_GamePlayHandler : MonoBehaviour
{
    public Canvas gameplayCanvas;
    public bool gameStarted, carMoving, muted;
    public float nosSpeed = 10;

    public void StartGame () { gameStarted = true; }

    // The player's car moving or held.
    public void MoveCar () { carMoving = true; }

    public void StopCar () { carMoving = false; }

    // The player's car gains forward speed.
    public void addNosForce ()
    {
        Rigidbody car = GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ();
        car.velocity = car.velocity + new Vector3 (0, 0, nosSpeed);
    }

    public void Mute () { muted = true; }

    public void UnMute () { muted = false; }
}
