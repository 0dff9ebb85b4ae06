using UnityEngine;

/// <summary>
/// Menu whose buttons all report their clicks to OnClickThumb.
/// </summary>
public class UIDelegateMenu : MonoBehaviour
{
    protected void AddDelegate(GameObject button)
    {
        UIEventListener.Get(button).onClick += OnClickThumb;
    }

    protected virtual void OnClickThumb(GameObject go)
    {
    }
}
