using UnityEngine;

/// <summary>
/// Drives a unit's animator speed: a lasting speed (team combo, frozen) times a ratio that holds
/// for a given time (hit slow-down) or, with a negative time, until it is changed again.
/// </summary>
public class AnimationChangeSpeedBehaviour
{
    public Animator mAnimator;
    private float mSpeed = 1f;
    private float mRatio = 1f;
    private float mRatioEndTime = -1f;

    public void ChangeSpeed(float speed)
    {
        mSpeed = speed;
        Apply();
    }

    public void ChangeSpeed(float ratio, float time)
    {
        mRatio = ratio;
        mRatioEndTime = time < 0 ? -1f : Time.time + time;
        Apply();
    }

    public void Update()
    {
        if (mRatioEndTime >= 0 && Time.time >= mRatioEndTime)
        {
            mRatio = 1f;
            mRatioEndTime = -1f;
            Apply();
        }
    }

    private void Apply()
    {
        if (mAnimator != null)
        {
            mAnimator.speed = mSpeed * mRatio;
        }
    }
}
