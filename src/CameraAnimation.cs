/*
 * Adds the animation component to the main camera on first use and reuses it afterwards. Each call
 * starts a new fade from the camera's current field of view.
 */
using UnityEngine;

/// <summary>
/// Moves the main camera's field of view to a target over a time, from the camera's Update.
/// </summary>
public class CameraAnimation : MonoBehaviour
{
    protected float mFromFov;
    protected float mToFov;
    protected float mDuration;
    protected float mStartTime;

    public static void ChangeFov(float fov, float time)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }
        CameraAnimation anim = camera.GetComponent<CameraAnimation>();
        if (anim == null)
        {
            anim = camera.gameObject.AddComponent<CameraAnimation>();
        }
        anim.mFromFov = camera.fieldOfView;
        anim.mToFov = fov;
        anim.mDuration = time;
        anim.mStartTime = Time.time;
        // A zero or negative time jumps at once, and Update then computes t = 1.
        if (time <= 0)
        {
            camera.fieldOfView = fov;
        }
    }

    void Update()
    {
        // From 60 to 40 over 2 seconds, after 1 second t = 0.5, which gives a field of view of 50.
        float t = mDuration > 0 ? (Time.time - mStartTime) / mDuration : 1f;
        if (t <= 1f)
        {
            camera.fieldOfView = Mathf.Lerp(mFromFov, mToFov, t);
        }
    }
}
