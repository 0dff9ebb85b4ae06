/*
 * Holds one networked pose snapshot: a position, an angle, an integer time stamp and a running
 * flag, all set by the constructor.
 */
using UnityEngine;

public class NetworkTransform
{
    public NetworkTransform(Vector3 pos, float angle, int timeStamp, bool run)
    {
        Pos       = pos;
        Angle     = angle;
        TimeStamp = timeStamp;
        Run       = run;
    }

    public Vector3 Pos { get; set; }
    public float Angle { get; set; }
    public int TimeStamp { get; set; }
    public bool Run { get; set; }
}
