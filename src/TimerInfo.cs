/*
 * Records when an action last ran and its repeat interval.
 */
using UnityEngine;

public class TimerInfo
{
    public float lastDoTime;
    public float interval;
}
