// Stand-in for the standard assets' motion blur camera effect: its enabled flag only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}
