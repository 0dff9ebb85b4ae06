using UnityEngine;

/// <summary>
/// Base of the menu pages that PageSwitch shows one at a time: Show and Hide turn the page's
/// object on and off; pages add what they share (background, queue, buff button).
/// </summary>
public class SwitchMange : MonoBehaviour
{
    /// <summary>
    /// Event ids of the page's own UIMsgBox questions; 0 is left to messages shown without an id
    /// (UITransform's success message), so their OK asks for nothing.
    /// </summary>
    public enum EMessageType
    {
        ETransform = 1,
        ENoPotionTransform,
    }

    public virtual void Show()
    {
        NGUITools.SetActive(gameObject, true);
    }

    public virtual void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
