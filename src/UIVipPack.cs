/*
 * Runs a VIP pack panel with three purchase buttons and a close button, all wired in Start to one
 * click handler. Each pack button asks GameWorld to buy its pack tier. Closing hides the panel,
 * and if SetAskDownload(true) was called, it opens an OK/Cancel box tagged DOWNLOAD_DATA. The
 * UIMsgListener overload closes such a box and, on OK, starts the download at the handler's
 * DownloadLevel.
 */
using UnityEngine;
using APS;

public class UIVipPack : MonoBehaviour, UIMsgListener
{
    public GameObject m_package;
    public GameObject m_goldpackage;
    public GameObject m_ptpackage;
    public GameObject m_dmpackage;
    public GameObject m_closeBut;

    /// <summary>
    /// Read only when the close button is clicked, and false until SetAskDownload sets it.
    /// </summary>
    bool askDownloadData;

    public void OnButtonClick(GameObject go)
    {
        if (go == m_goldpackage)
        {
            GameWorld.GetInstance().OnVipBuy(VIPPackage.VIP_PACK_6);
        } else if (go == m_ptpackage) {
            GameWorld.GetInstance().OnVipBuy(VIPPackage.VIP_PACK_10);
        } else if (go == m_dmpackage) {
            GameWorld.GetInstance().OnVipBuy(VIPPackage.VIP_PACK_15);
        } else if (go == m_closeBut) {
            m_package.SetActive(false);

            if(askDownloadData)
            {
                string content = LocalizationManager.GetInstance().GetString("DOWNLOAD_GAME_CONTENT");
                // The box reports to OnlineDataMessageHandler, and the id DOWNLOAD_DATA tells a
                // listener which prompt answered.
                UIMsgBox.instance.ShowMessage(OnlineDataMessageHandler.GetInstance(),content, (byte)UIMsgBox.ButtonType.OKANDCANCEL, (byte)MsgId.DOWNLOAD_DATA);
            }
        }
    }

    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == (byte)MsgId.DOWNLOAD_DATA) {
            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                UIMsgBox.instance.CloseMessage();
                DownloadContent.sInstance.StartDownload(OnlineDataMessageHandler.GetInstance().DownloadLevel);
            } else {
                UIMsgBox.instance.CloseMessage();
            }
        }
    }

	void Start () 
    {
        // All four buttons share one handler, which tells them apart by reference.
        UIEventListener.Get(m_goldpackage).onClick = OnButtonClick;
        UIEventListener.Get(m_ptpackage).onClick = OnButtonClick;
        UIEventListener.Get(m_dmpackage).onClick = OnButtonClick;
        UIEventListener.Get(m_closeBut).onClick = OnButtonClick;
    }
	
	// Update is called once per frame
	public void Update () 
    {
	
	}

    public void SetAskDownload(bool download)
    {
        askDownloadData = download;
    }
}
