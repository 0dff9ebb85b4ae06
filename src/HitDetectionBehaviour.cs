using UnityEngine;

/// <summary>
/// Passes the triggers of a skill's hit volume on to the skill, from CheckStartTime seconds after
/// StartTime until CheckDuration seconds after that.
/// </summary>
public class HitDetectionBehaviour : MonoBehaviour
{
    public InternalTriggerInterface InternalTrigger;
    public float StartTime;
    public float CheckStartTime;
    public float CheckDuration = 99f;

    private bool IsChecking()
    {
        float passTime = Time.time - StartTime;
        return InternalTrigger != null && passTime >= CheckStartTime && passTime <= CheckStartTime + CheckDuration;
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsChecking())
        {
            InternalTrigger.OnTriggerEnter(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (IsChecking())
        {
            InternalTrigger.OnTriggerStay(other);
        }
    }
}
