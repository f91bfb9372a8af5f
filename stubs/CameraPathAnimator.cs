// Plain stand-in for the camera-path asset's animator, which can't be had here. Only the path speed
// that the cut scene sets is kept; the path's events are sent by the host as taps.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public float pathSpeed;
}
