/*
 * Turns four wheel transforms about their local X axis, all at the same angle, adding 10 degrees
 * each frame, so the speed follows frame rate: 600 degrees a second at 60 fps.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {

    public Transform FrontLeft, FrontRight, RearLeft, RearRight;
    public int RotateVal;
	// Use this for initialization
	void Start () {
        RotateVal = 0;
	}
	
	// Update is called once per frame
	void Update () {
        FrontLeft.localEulerAngles = new Vector3(RotateVal*10, 0, 0);
        FrontRight.localEulerAngles = new Vector3(RotateVal*10, 0, 0);
        RearLeft.localEulerAngles = new Vector3(RotateVal*10, 0, 0);
        RearRight.localEulerAngles = new Vector3(RotateVal*10, 0, 0);
        RotateVal++;
    }
}
