/*
 * Handles an iCloud button whose mode comes from iCloudBtn. Upload saves to the cloud at once when
 * iCloud is available and reports success or failure. Any other mode checks iCloud availability
 * and internet connectivity, then asks for confirmation in an OK/Cancel box. Each box carries an
 * event id (61 unavailable, 62 upload failed, 63 uploaded, 64 download warning) and sends its
 * button click back to OnButtonClick.
 */
using UnityEngine;

public class UIiCloudBtn:MonoBehaviour,UIMsgListener
{
    public EiCloudBtn iCloudBtn;

    void Start()
    {}

    void Update()
    {
    }

    void OnClick()
    {
        if (iCloudBtn == EiCloudBtn.Upload)
        {
           
            if (ICloudRMSManager.GetInstance().IsiCloudAvailable())
            {
                // A successful upload uses ShowMessage, while failure and unavailability use
                // ShowSystemMessage.
                if (SaveManager.GetInstance().SaveToCloud())
                {
                    string str = LocalizationManager.GetInstance().GetString("ICLOUD_UPLOAD");
                    UIMsgBox.instance.ShowMessage(this, str, (byte)UIMsgBox.ButtonType.OK, 63);
                }
                else
                {
                    UIMsgBox.instance.ShowSystemMessage(this, LocalizationManager.GetInstance().GetString("MSG_RMS_ICLOUD_UPLOAD_FAILED"), (byte)UIMsgBox.ButtonType.OK, 62);
                }
            }
            else
            {
                UIMsgBox.instance.ShowSystemMessage(this, LocalizationManager.GetInstance().GetString("MSG_RMS_ICLOUD_UNAVAILABLE"), (byte)UIMsgBox.ButtonType.OK, 61);
            }
        }
        else
        {
            if (ICloudRMSManager.GetInstance().IsiCloudAvailable() && GameApp.GetInstance().IsConnectedToInternet())
            {
                string str = LocalizationManager.GetInstance().GetString("ICLOUD_DOWNLOAD_WARNING");
                UIMsgBox.instance.ShowMessage(this, str, (byte)UIMsgBox.ButtonType.OKANDCANCEL, 64);
            }
            else
            {
                UIMsgBox.instance.ShowSystemMessage(this, LocalizationManager.GetInstance().GetString("MSG_RMS_ICLOUD_UNAVAILABLE"), (byte)UIMsgBox.ButtonType.OK, 61);
            }
        }
    }

    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        // The box is closed for every event id and button before the pressed one is checked.
        UIMsgBox.instance.CloseMessage();
        if (whichMsg.EventId == 64&&buttonId==UIMsg.UIMsgButton.OK)
        {
        }
    }
}
