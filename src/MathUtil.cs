using UnityEngine;

public class MathUtil
{
    public const float EPSILON = 0.0001f;

    // Equal within EPSILON, for values that float rounding keeps from matching exactly.
    public static bool Equal(float a, float b)
    {
        return Mathf.Abs(a - b) < EPSILON;
    }
}
