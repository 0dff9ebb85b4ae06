/*
 * Per-frame driver of the game. Update and LateUpdate do nothing until Init creates the loot
 * manager and local player and sets bInit; after that they forward to GameApp.Loop and LateLoop.
 * Before looping, Update handles a pause deferred from an iOS app pause. It also checks for a lost
 * internet multiplayer connection; if found, it shows a disconnection box, stops time sync,
 * freezes battle time and skips the rest of the frame. Otherwise it pumps network packets. Once a
 * second it pops one queued ad mithril reward and shows it when nothing else is on screen.
 */
using UnityEngine;

public class MainScript : MonoBehaviour , UIMsgListener{
    protected NetworkManager networkMgr ;
    public bool bInit = false;
	// Use this for initialization
	void Start () {
	    startTime = Time.time;
	}
    
    /// <summary>
    /// Must be called before the per-frame methods do any work.
    /// </summary>
    public void Init()
    {
        GameApp.GetInstance().CreateLootManager();
        GameApp.GetInstance().GetGameWorld().InitLocalPlayer();
        bInit = true;
    }
    /// <summary>
    /// Returns true when the network manager reports a disconnect, no connection, or its error-box
    /// flag. Returns false when there is no network manager.
    /// </summary>
    bool UpdateNetwork()
    {
        //判断有没有连接错误
        NetworkManager netMgr = GameApp.GetInstance().GetNetworkManager();
        if (null != netMgr)
        {
            if (netMgr.IsDisconnected || !netMgr.IsConnected())
            {
                return true;
            }
            if (netMgr.IsDisconnected)
            {
                return true;
            }
            if (netMgr.IsDisplayErrorBox)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Set only on iOS by OnApplicationPause, and consumed by the next initialized Update.
    /// </summary>
    bool needPause;
    float startTime;
	// Update is called once per frame
    void Update()
    {

        if (!bInit)
            return;
        if (needPause)
        {
            needPause = false;
            InGameHUD hud = InGameHUD.GetInstance();
            if (null != hud)
            {
                if (hud.PauseButton != null && hud.PauseButton.activeSelf)
                {
                    // Pauses the game by simulating a click on the HUD pause button, but only
                    // while that button is visible.
                    hud.PauseButton.SendMessage("OnClick");
                }
            }
        }
         
        //如果网络断开，画UI界面
        if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet && UpdateNetwork())
        {
            if(UILoadingNet.m_instance != null)
                UILoadingNet.m_instance.Hide();
            if (UIMessageBox.GetInstance().PopWarningManage.gameObject.activeSelf)
                UIMessageBox.GetInstance().PopWarningManage.gameObject.SetActive(false);
            UIMsgBox.instance.ShowSystemMessage(this, LocalizationManager.GetInstance().GetString("MSG_DISCONNECTION"), 
                                                2, 1);
            // Stops time sync; in battle, the time scale is also set to 0. OnButtonClick restores
            // it to 1.
            TimeManager.GetInstance().SynStop();
            if (GameStateController.sGetInstance().IsInBattle())
                Time.timeScale = 0.0f;
            // Returning here skips packet processing and GameApp.Loop, and this repeats every
            // frame while UpdateNetwork keeps returning true.
            return;
        }

		// Time sync and received packets are processed before GameApp.Loop, so the loop sees this
		// frame's packets.
		if( GameApp.GetInstance().GetGameMode().IsConnNetwork() )
		{
			TimeManager.GetInstance().Loop();
			networkMgr = GameApp.GetInstance().GetNetworkManager();             
			//Receive packets
			networkMgr.ProcessReceivedPackets();
		}

        GameApp.GetInstance().Loop(Time.deltaTime);

        // startTime is reset whenever a second has passed, whether or not a reward is shown, so at
        // most one reward pops per second.
        if (Time.time - startTime > 1.0f)
        {
            startTime = Time.time;
            if (null != UIMsgBox.instance && !UIMsgBox.instance.IsMessageShow() && !UILoadingScreen.IsShowing()
                && AdsManager.GetInstance().MithrilRewardsList.Count > 0)
            {
                // Rewards are shown oldest first; each one is removed from the list before it is
                // displayed.
                AdsMithril adsMithril = AdsManager.GetInstance().MithrilRewardsList[0];
                AdsManager.GetInstance().MithrilRewardsList.RemoveAt(0);
                string showContentLocalize = LocalizationManager.GetInstance().GetString("MSG_MITHRIL_REWARDS", adsMithril.Rewards, adsMithril.AdCp);
                UIMsgBox.instance.ShowMessage(this, showContentLocalize, 2);
            }
        }
	}

    void LateUpdate()
    {
        if (!bInit)
            return;
        GameApp.GetInstance().LateLoop(Time.deltaTime);
    }

    private void SendLocalNotification(int hours)
    {
    }

    /// <summary>
    /// On Android, achievements are reported and the game saved only when IsToBackground is set.
    /// The flag is then cleared, so later pauses skip this until it is set again. On iOS the pause
    /// is deferred to Update.
    /// </summary>
    public void OnApplicationPause()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("---OnApplicationPause---");
            Debug.Log("---ToBackground " + GameApp.GetInstance().IsToBackground + "---");

            if (GameApp.GetInstance().IsToBackground)
            {
                GameApp.GetInstance().IsToBackground = false;
                Achievement.GetInstance().Report();
                GameApp.GetInstance().Save();
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            needPause = true;
        }
    }

    void OnApplicationQuit()
    {
        bool isMulti = GameApp.GetInstance().GetGameMode().IsMultiPlayerMode();

        //if mutiplayer, close socket and unregister from map server
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            LocalPlayer.GetInstance().QuitOnlineBattle();
            TimeManager.GetInstance().SynStop();
            GameApp.GetInstance().CloseConnectionGameServer();
        }

        Achievement.GetInstance().Report();
        GameApp.GetInstance().Save();
        
        if (!ICloudRMSManager.RmsException && ICloudRMSManager.CanBeUploadAuto)
        {
        }
    }

    /// <summary>
    /// Event 1 leaves the battle (restoring the time scale and returning to the multiplayer start
    /// page) or leaves the lobby. Any other event only closes the box.
    /// </summary>
    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == 1)
        {
            if (GameStateController.sGetInstance().IsInBattle())
            {
                LocalPlayer.GetInstance().QuitOnlineBattle();
                Time.timeScale = 1.0f;
                UILoadingNet.m_instance.Hide();
                UIMsgBox.instance.CloseMessage();
                HUDManager.GetInstance().JumpToMultiScene(true, PageMessage.PageStart);
            }
            else
            {
                if (null != UITeam.m_instance)
                {
                    UITeam.m_instance.ExitLobby();
                }
                if (null != UILoadingNet.m_instance)
                    UILoadingNet.m_instance.Hide();
                UIMsgBox.instance.CloseMessage();
            }
        }
        else
        {
            UIMsgBox.instance.CloseMessage();
        }
    }
}
