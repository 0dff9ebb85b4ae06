/*
 * Appends the message's information text to the list on every enable.
 */
using UnityEngine;

public class UIMsgDialog : MonoBehaviour
{
    public UIMsg msg;
    public UITextList textList;
    void OnEnable()
    {
        textList.Add(msg.m_Information.text);
    }
}
