/*
 * On click, passes this button's eventID to the linked UIMsg, and does nothing when none is
 * linked.
 */
using UnityEngine;

public class UIMsgButton : MonoBehaviour
{
    public UIMsg.UIMsgButton eventID;
    public UIMsg m_UIMsg;
    private void OnClick()
    {
        if (m_UIMsg != null)
        {
            m_UIMsg.HandleEvent(eventID);
        }
    }
}
