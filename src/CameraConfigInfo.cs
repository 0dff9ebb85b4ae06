using UnityEngine;

// Per-camera preset options read by TopviewCamera.
public class CameraConfigInfo : MonoBehaviour
{
    public bool DontUseLookAt;
    public bool isStatic;
}
