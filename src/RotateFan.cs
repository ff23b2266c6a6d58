/*
 * Spins the object by rewriting its local Euler angles each frame until StopRotation is called.
 * The axis depends on the tag (SmallFan, WindFan, Tire), then on the name Pipe; any other object
 * turns about Z with X held at -90.
 */
using UnityEngine;

public class RotateFan : MonoBehaviour {

    // Use this for initialization
    public bool isStop;
    int RotateVal;
    public float speed;
	void Start () {
        isStop = false;
        // The angle is RotateVal times speed, and RotateVal rises by one per call, so turning
        // follows frame rate: speed 3 at 60 fps gives 180 degrees a second.
        RotateVal = 1;
    }
	
	// Update is called once per frame
	void Update () {
		if(!isStop)
        {
            StartRotation();
        }
	}

    public void StartRotation()
    {
        if(gameObject.tag=="SmallFan")
        {
            transform.localEulerAngles = new Vector3(0, 0, RotateVal++*speed);
        }
        else if(gameObject.tag=="WindFan")
        {
            transform.localEulerAngles = new Vector3( RotateVal++*speed, 0 , 270);
        }
        else if(gameObject.tag=="Tire")
        {
            transform.localEulerAngles = new Vector3(RotateVal++ * speed, 0, 0);
        }
        else if(gameObject.name=="Pipe")
        {
            transform.localEulerAngles = new Vector3(0, 0, RotateVal++ * speed);
        }
        else
        {
            transform.localEulerAngles = new Vector3(-90, 0, RotateVal++ * speed);
        }
    }

    public void StopRotation()
    {
        isStop = true;
    }
}
