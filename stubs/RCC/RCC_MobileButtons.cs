// Stand-in for the car-controller kit's mobile buttons (RCC): the chosen control scheme and the
// NOS boost.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    // 0 tilt, 1 buttons.
    public int controller;
    public bool nosOn;

    public void ChangeController (int index) { controller = index; }

    public void useNOS () { nosOn = true; }
}
