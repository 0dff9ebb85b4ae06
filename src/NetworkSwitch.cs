/*
 * Runs a chain of checks when the switch is clicked before logging in to the Internet server. It
 * stops early while online data still needs downloading, while the user state is default, or while
 * the level is locked, showing a message box for the last two. Button presses on those boxes come
 * back through OnButtonClick, which routes them by event id and can re-enter OnClick.
 */
using UnityEngine;

public class NetworkSwitch : MonoBehaviour, UIMsgListener {
    public GameObject optionMenu;

    /// <summary>
    /// Static, so once the name prompt is dismissed it stays skipped for every instance.
    /// </summary>
    static private bool ignoreUserName = false;
    // Use this for initialization
    void Start () {
        NGUITools.SetActive(gameObject, true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void LoginServer()
    {
        // Only the Internet network type logs in here; any other type makes this method do
        // nothing.
        if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet)
        {
            UIRoomList.LoginAsUser();
            // The loading box times out after 10 seconds with event id 18; its button lands in
            // OnButtonClick's final branch.
            UILoadingNet.m_instance.ShowSystem(LocalizationManager.GetInstance().GetString("MSG_NET_LOGIN_TIMEOUT"), 10.0f, 18, this);
            Debug.Log("Login...");
        }  
    }

    void OnClick()
    {
        if (OnlineDataMessageHandler.GetInstance().NeedDownloadData())
        {
            return;
        } 

        if (GameApp.GetInstance().GetUserState().IsDefault() && !ignoreUserName)
        {
            string tips = LocalizationManager.GetInstance().GetString("ONLINE_CHANGE_ROLE_NAME");
            UIMsgBox.instance.ShowMessage(this, tips, 3, 200);
            return;
        }
        bool loginAsGuest = false;
        loginAsGuest = true;
        if (!GameApp.GetInstance().GetGlobalState().UnlockLevel)
        {
            string tips = LocalizationManager.GetInstance().GetString("LOC_UNLOCK_MP_TITLE");
            UIMsgBox.instance.ShowMessage(this, tips, 2);
            return;
        }
        if (!loginAsGuest)
        {
            string guestTip = LocalizationManager.GetInstance().GetString("MSG_NET_GUEST");
            UIMsgBox.instance.ShowMessage(this, guestTip, 3, 52);
            return;
        }
        LoginServer();
    }

    // UIMsgListener
    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId) {
        // Event 200 is the name prompt: OK opens the option menu, while any other button skips the
        // name check and re-runs OnClick.
        if (whichMsg.EventId == 200) {
            UIMsgBox.instance.CloseMessage();
            if (buttonId == UIMsg.UIMsgButton.OK) {
                optionMenu.SetActive(true);
            }
            else {
                ignoreUserName = true;
                OnClick();
            }
        }
        else if (whichMsg.EventId == 52) // login as guest?
        {
            UIMsgBox.instance.CloseMessage();
            if (buttonId == UIMsg.UIMsgButton.OK) {
                LoginServer();
            }
        }
        else
        {
            // Other ids, such as 2 and 18, close the loading indicator and message box only when
            // the loading instance exists.
            if (UILoadingNet.m_instance != null)
            {
                UILoadingNet.m_instance.Hide();
                UIMsgBox.instance.CloseMessage();
            }
        }
    }
}
