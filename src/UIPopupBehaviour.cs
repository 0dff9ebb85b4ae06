using UnityEngine;

/// <summary>
/// Base of the message-box popups: wires the YES, NO and confirm buttons to OnYes, OnNo and
/// OnConfirm, and fits the frame around the content after the text changes.
/// </summary>
public class UIPopupBehaviour : MonoBehaviour
{
    public GameObject YESButton;
    public GameObject NOButton;
    public GameObject ConfirmButton;

    // Sliced frame scaled to the content's bounds plus Border on each side.
    public Transform Frame;
    public Transform Content;
    public float Border = 20f;

    void Awake()
    {
        if (YESButton != null)
            UIEventListener.Get(YESButton).onClick += OnYes;
        if (NOButton != null)
            UIEventListener.Get(NOButton).onClick += OnNo;
        if (ConfirmButton != null)
            UIEventListener.Get(ConfirmButton).onClick += OnConfirm;
    }

    public virtual void OnYes(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
    }

    public virtual void OnNo(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
    }

    public virtual void OnConfirm(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void UpdateSize()
    {
        if (Frame != null && Content != null)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(Content);
            Frame.localScale = new Vector3(b.size.x + Border * 2, b.size.y + Border * 2, 1f);
        }
    }
}
