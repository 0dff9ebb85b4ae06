using UnityEngine;

/// <summary>
/// The message box: shows one UIMsg at a time with a button layout and an event id. A system
/// message stays until it is closed; other messages wait until then.
/// </summary>
public class UIMsgBox : MonoBehaviour
{
    public enum ButtonType
    {
        OK = 2,
        OKANDCANCEL = 3,
    }

    /// <summary>
    /// The same layouts for the consumption dialogs.
    /// </summary>
    public enum EButtonLayout
    {
        EConsumption = (int)ButtonType.OK,
        EConsumptionCancel = (int)ButtonType.OKANDCANCEL,
    }

    public static UIMsgBox instance;

    public UIMsg m_Msg;
    public GameObject m_CancelButton;
    private bool mIsSystem;

    void Awake()
    {
        instance = this;
        if (m_Msg == null)
        {
            m_Msg = GetComponentInChildren<UIMsg>();
        }
        m_Msg.gameObject.SetActive(false);
    }

    public void ShowMessage(UIMsgListener listener, string text, byte buttonLayout, float eventId = 0)
    {
        if (mIsSystem && IsMessageShow())
        {
            return;
        }
        Show(listener, text, buttonLayout, (int)eventId);
    }

    public void ShowSystemMessage(UIMsgListener listener, string text, byte buttonLayout, int eventId)
    {
        Show(listener, text, buttonLayout, eventId);
        mIsSystem = true;
    }

    private void Show(UIMsgListener listener, string text, byte buttonLayout, int eventId)
    {
        mIsSystem = false;
        m_Msg.Listener = listener;
        m_Msg.EventId = eventId;
        m_Msg.m_Information.text = text;
        if (m_CancelButton != null)
        {
            m_CancelButton.SetActive(buttonLayout == (byte)ButtonType.OKANDCANCEL);
        }
        if (!IsMessageShow())
        {
            Debug.Log("Message " + eventId + ": " + text);
        }
        m_Msg.gameObject.SetActive(true);
    }

    public void CloseMessage()
    {
        mIsSystem = false;
        m_Msg.gameObject.SetActive(false);
    }

    public bool IsMessageShow()
    {
        return m_Msg.gameObject.activeSelf;
    }
}
