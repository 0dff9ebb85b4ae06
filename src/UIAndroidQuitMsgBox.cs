/*
 * Asks through the shared message box whether to quit, tagging the dialog with its own event id,
 * and calls Application.Quit when OK is pressed on it.
 */
using UnityEngine;

/// <summary>
/// The Android back-key dialog: asks whether to leave the game and quits on OK.
/// </summary>
public class UIAndroidQuitMsgBox : MonoBehaviour, UIMsgListener
{
    private const int QUIT_EVENT_ID = 100;
    private static UIAndroidQuitMsgBox sInstance;

    void Awake()
    {
        sInstance = this;
    }

    public static void ShowQuitConfirmMsg()
    {
        // Does nothing before an instance has woken or while another message is open, so a pending
        // dialog is never replaced.
        if (sInstance != null && !UIMsgBox.instance.IsMessageShow())
        {
            UIMsgBox.instance.ShowMessage(sInstance, LocalizationManager.GetInstance().GetString("MSG_QUIT_GAME"),
                                          (byte)UIMsgBox.ButtonType.OKANDCANCEL, QUIT_EVENT_ID);
        }
    }

    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        UIMsgBox.instance.CloseMessage();
        if (whichMsg.EventId == QUIT_EVENT_ID && buttonId == UIMsg.UIMsgButton.OK)
        {
            Application.Quit();
        }
    }
}
