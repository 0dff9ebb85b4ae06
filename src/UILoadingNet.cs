using UnityEngine;

/// <summary>
/// The waiting overlay for network calls. When it is still up after its time-out it closes and
/// shows its message in the message box with its event id.
/// </summary>
public class UILoadingNet : MonoBehaviour
{
    public static UILoadingNet m_instance;

    private string mMessage;
    private int mEventId;
    private UIMsgListener mListener;
    private bool mIsSystem;
    private float mEndTime;
    private bool mIsShowing;

    void Awake()
    {
        m_instance = this;
    }

    public void Show(string msg, float timeout, int eventId, UIMsgListener listener)
    {
        mMessage = msg;
        mEventId = eventId;
        mListener = listener;
        mIsSystem = false;
        mEndTime = Time.realtimeSinceStartup + timeout;
        mIsShowing = true;
    }

    public void ShowSystem(string msg, float timeout, int eventId, UIMsgListener listener)
    {
        Show(msg, timeout, eventId, listener);
        mIsSystem = true;
    }

    public void Hide()
    {
        mIsShowing = false;
    }

    void Update()
    {
        if (mIsShowing && Time.realtimeSinceStartup >= mEndTime)
        {
            Hide();
            if (mIsSystem)
            {
                UIMsgBox.instance.ShowSystemMessage(mListener, mMessage, (byte)UIMsgBox.ButtonType.OK, mEventId);
            }
            else
            {
                UIMsgBox.instance.ShowMessage(mListener, mMessage, (byte)UIMsgBox.ButtonType.OK, mEventId);
            }
        }
    }
}
