using UnityEngine;

/// <summary>
/// In-game menu button; InGameMenuButtonListener.OnButtonEvent receives its ButtonInfo.
/// </summary>
public class UIButtonX : MonoBehaviour
{
    public class ButtonInfo
    {
        public int buttonId;
    }
}
