using UnityEngine;

/// <summary>
/// One message dialog: its text, its event id, and the listener its buttons report to.
/// </summary>
public class UIMsg : MonoBehaviour
{
    public enum UIMsgButton
    {
        OK,
        CANCEL,
    }

    public int EventId;
    public UILabel m_Information;
    public UIMsgListener Listener;

    void Awake()
    {
        if (m_Information == null)
        {
            m_Information = GetComponentInChildren<UILabel>();
        }
    }

    public void HandleEvent(UIMsgButton button)
    {
        if (Listener != null)
        {
            Listener.OnButtonClick(this, button);
        }
    }
}
