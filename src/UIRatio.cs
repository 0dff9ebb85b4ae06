using UnityEngine;

/// <summary>
/// The UI is laid out for a 960 x 640 screen; CalculateWidth gives the logical width that goes with
/// a logical height on the real screen's aspect.
/// </summary>
public class UIRatio : MonoBehaviour
{
    public const int BASE_SCREEN_WIDTH = 960;
    public const int BASE_SCREEN_HEIGHT = 640;

    public float CalculateWidth(int height)
    {
        return height * (float)Screen.width / Screen.height;
    }
}
