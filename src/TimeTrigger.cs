/*
 * Fires when a delay after Start is crossed: Start at 10 and IsTriggered(2) is true only while the
 * previous Update time is at most 12 and the clock has reached 12.
 */
using UnityEngine;

public class TimeTrigger
{
    public float LastTime;
    public float CurrentTime;
    public float StartTime = float.MinValue;

    public void Start()
    {
        StartTime = Time.time;
        CurrentTime = Time.time;
        LastTime = CurrentTime;
    }

    public bool IsTriggered(float time)
    {
        float timeTrigger = time + StartTime;
        return LastTime <= timeTrigger && Time.time >= timeTrigger;
    }

    public void Update()
    {
        LastTime = CurrentTime;
        CurrentTime = Time.time;
    }
}
