/*
 * Spins this object about its local Y axis at turnSpeed degrees per second while isTurning. It
 * stops once Time.time passes stopTime. TurnWheel sets all three fields.
 */
using DG.Tweening;
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public float stopTime;

    public bool isTurning;
    public float turnSpeed;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isTurning)
        {
            if (Time.time > stopTime)
            {
                isTurning = false;
            }
            else
            {
                gameObject.transform.Rotate(new Vector3(0, turnSpeed * Time.deltaTime, 0));
            }
        }
    }
}
