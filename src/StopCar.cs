/*
 * Trigger for the Player: an object named GameLose ends the run as fallen below the track; any
 * other freezes time, shows the countdown and stops the car.
 */
using UnityEngine;

public class StopCar : MonoBehaviour {
    public GameManager gm;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            if(gameObject.name=="GameLose")
            {
                gm.CarBelowTrack();
                
            }
            else
            {
                Time.timeScale = 0f;
                gm.Go321();
                gm.PauseCar();
            }
        } 
    }
}
