using UnityEngine;

// The last known phase and position of a touch.
public class TouchInfo
{
    public TouchPhase phase;
    public Vector2 position;
}
