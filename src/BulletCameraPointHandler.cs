/*
 * Per-point camera and time-scale settings; a value of zero or below makes BulletHandler use its
 * own default.
 */
using UnityEngine;

public class BulletCameraPointHandler : MonoBehaviour
{
    public float MinTimeScale = 0.2f;
    public float TimeTransitionSpeed = 2f;
    public float CameraFollowSpeed = 5f;
    public float MinDistToChange = 2f;
}
