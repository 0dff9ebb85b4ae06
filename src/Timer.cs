using UnityEngine;

/// <summary>
/// Interval timer on game time: Ready once the interval has passed since the last Do, never while
/// paused. Do restarts the interval and ends a pause.
/// </summary>
public class Timer
{
    protected float mInterval;
    protected float mLastTime;
    protected bool mPaused;

    public Timer()
    {
        SetTimer(0, false);
    }

    public Timer(float interval)
    {
        SetTimer(interval, false);
    }

    public void SetTimer(float interval, bool readyNow)
    {
        mInterval = interval;
        mLastTime = readyNow ? Time.time - interval : Time.time;
        mPaused = false;
    }

    public void SetInterval(float interval, bool readyNow)
    {
        SetTimer(interval, readyNow);
    }

    public bool Ready()
    {
        return !mPaused && Time.time - mLastTime >= mInterval;
    }

    // Ready and, when it is, rearmed at once.
    public bool Ready2()
    {
        if (Ready())
        {
            Do();
            return true;
        }
        return false;
    }

    public void Do()
    {
        mLastTime = Time.time;
        mPaused = false;
    }

    public void Pause()
    {
        mPaused = true;
    }

    public void Resume()
    {
        mPaused = false;
    }

    public float GetTimeSpan()
    {
        return Time.time - mLastTime;
    }

    public float GetTimeNeededToNextReady()
    {
        return Mathf.Max(0, mInterval - GetTimeSpan());
    }
}
