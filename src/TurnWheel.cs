/*
 * Trigger that starts each listed wheel spinning when it enters. The wheel turns turnRange degrees
 * over time seconds: for example, 180 over 2 seconds gives 90 degrees per second until 2 seconds
 * from now. Entering again restarts the timing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TurnWheel : MonoBehaviour
{
    public List<GameObject> wheels;
    public float time;
    public float turnRange;
    private void OnTriggerEnter(Collider c)
    {
        if (wheels.Contains(c.gameObject))
        {
            Wheel wheel = c.gameObject.GetComponent<Wheel>();
            if (wheel != null)
            {
                wheel.isTurning = true;
                wheel.stopTime = Time.time + time;
                wheel.turnSpeed = turnRange / time;
            }
        }
    }
}
