/*
 * Drives the room's waiting screen, which lists up to four joined players. Network callbacks
 * replace, add or remove PlayerInfo entries and only raise mNeedRefresh; LateUpdate then redraws
 * the four fixed slots and, for the master player, shows Start once at least one remote player is
 * present. In multiplayer, Update asks the server for the list again every 60 seconds, and
 * ShowPlayerList forces an immediate request behind a loading dialog whose timeout returns to the
 * team menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerList : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; IsActive reports false whenever no instance exists.
	/// </summary>
	public static UIPlayerList sInstance;
	protected List<GameObject> mPlayerInfoGO = new List<GameObject>();
	protected List<PlayerInfo> mPlayerInfos = new List<PlayerInfo>();
	public GameObject m_playerInfoA;
	public GameObject m_playerInfoB;
	public GameObject m_playerInfoC;
	public GameObject m_playerInfoD;
	public GameObject m_cancel;
	public GameObject m_startGame;
	public UILabel m_roomName;
	public UILabel m_gameMode;
	/// <summary>
	/// Dirty flag written by the list-changing methods and consumed by UpdatePlayers from
	/// LateUpdate, so several changes in one frame cause a single redraw.
	/// </summary>
	protected bool mNeedRefresh = false;
	protected UILabel mInputName;
	DateTime m_start;
	private const int REFRASH_PLAYER_DURATION=60;

	public static bool IsActive()
	{
		if (sInstance!=null)
			return sInstance.gameObject.activeSelf;
		return false;
	}
	// Use this for initialization
	void Awake () 
	{
		sInstance = this;

		// Slot order A to D matches the list index UpdatePlayers uses; all slots start hidden
		// until data arrives.
		mPlayerInfoGO.Add(m_playerInfoA);
		mPlayerInfoGO.Add(m_playerInfoB);
		mPlayerInfoGO.Add(m_playerInfoC);
		mPlayerInfoGO.Add(m_playerInfoD);
		foreach (GameObject go in mPlayerInfoGO)
		{
			go.SetActive(false);
		}

		UIEventListener uiListener = UIEventListener.Get(m_cancel);
		uiListener.onClick += onCancel;
		uiListener	= UIEventListener.Get(m_startGame);
		uiListener.onClick += onStartGame;
		// startGame buttom hides.
		NGUITools.SetActive(m_startGame, false);
		// Starts the 60-second request timer, so the first periodic request comes a full interval
		// later unless ShowPlayerList forces one.
		m_start = DateTime.Now;
	}
	void OnDestroy()
	{
		sInstance = null;
	}
	void OnEnable()
	{
        // Each time the screen is shown, Start is hidden again and a fresh list is requested.
        ShowPlayerList();	
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	void LateUpdate () 
	{
		if (mNeedRefresh)
		{
			UpdatePlayers();
			// Only the master player gets Start shown, and only on frames where a redraw just ran;
			// for other players it stays hidden as ShowPlayerList left it.
			if (Lobby.GetInstance().IsMasterPlayer)
			{
				GameWorld gameWorld = GameWorld.GetInstance();              
                if (gameWorld.GetRemotePlayerCount() >= 1) 
				{                    
                    NGUITools.SetActive(m_startGame, true);
				}
				else
				{
					NGUITools.SetActive(m_startGame, false);
				}
			}
		}	
	}
	// Update is called once per frame
	void Update () 
	{
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			SendUpdatePlayersRequest(false);
		}
	}
	public void onCancel(GameObject go)
	{
		if(GameApp.GetInstance().IsConnectedToInternet()) 
		{
			// The room id is reset to -1 before the leave request is sent, and the team lobby is
			// entered whether or not the device is online.
			UILoadingNet.m_instance.ShowSystem(LocalizationManager.GetInstance().GetString("MSG_NET_LOGIN_TIMEOUT"), 5, 18, this);
			Lobby.GetInstance().SetCurrentRoomID(-1);
			LeaveRoomRequest leaveRoomRequest = new LeaveRoomRequest();
			GameApp.GetInstance().GetNetworkManager().SendRequest(leaveRoomRequest);
		}
		UITeam.m_instance.EnterLobby();
	}
	
	public void onStartGame(GameObject go)
	{
		if (GameApp.GetInstance().IsConnectedToInternet())
		{
			InvitationRequest invitationRequest = new InvitationRequest(LocalPlayer.GetInstance().GetUserID());
			GameApp.GetInstance().GetNetworkManager().SendRequest(invitationRequest);
		}	
	}
	void UpdatePlayers()
	{
		if (mNeedRefresh)
		{
			mNeedRefresh = false;
			// Assumes at most four entries, one per slot; e.g. two entries fill slots 0 and 1, and
			// the second loop hides slots 2 and 3.
			int infoCount = mPlayerInfos.Count;
			
			for (int i=0; i<infoCount; i++)
			{
				GameObject go = mPlayerInfoGO[i];
				go.SetActive(true);
				UIPlayer uiPlayer = go.GetComponent<UIPlayer>();
				uiPlayer.Set(mPlayerInfos[i]);
			}
			for (int i=infoCount; i<=3; i++)
			{
				mPlayerInfoGO[i].SetActive(false);
			}
		}
	}
	public void ShowPlayerList()
	{
		NGUITools.SetActive(m_startGame, false);
		
		// Shows the name Lobby holds, which UIRoomList.Selection sets to the selected room's name.
		m_roomName.text = Lobby.GetInstance().GetUserName();
		// Event id 12 is what OnButtonClick matches to handle this dialog's timeout.
		UILoadingNet.m_instance.ShowSystem(LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT") , 5, 12, this);
		SendUpdatePlayersRequest(true);
	}
	
	public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
        Debug.Log("onButton....");
		// On timeout the game server connection and the message are closed, then the team menu is
		// entered when it exists.
		if (whichMsg.EventId == 12) //Time out
		{
            GameApp.GetInstance().CloseConnectionGameServer();
			UIMsgBox.instance.CloseMessage();
			if (UITeam.m_instance != null)
			{
				UITeam.m_instance.EnterLobby(); //->the team menu
			}
		}
	}
	/// <summary>
	/// Replaces the whole list with the server's answer and hides the loading dialog opened by
	/// ShowPlayerList.
	/// </summary>
	public void RefreshPlayerList(PlayerInfo[] playerInfos)
	{
		mPlayerInfos.Clear();
		mPlayerInfos.AddRange(playerInfos);
		mNeedRefresh = true;	
        UILoadingNet.m_instance.Hide();
	}
	public void AddPlayerInfo(PlayerInfo playerInfo)
	{
		// exist stays true only when no entry shares the channelID; a match sets it false, so a
		// duplicate is not added and no redraw is flagged.
		bool exist= true;
		foreach (PlayerInfo pInfo in mPlayerInfos)
		{
			if (pInfo.channelID==playerInfo.channelID)
			{
				exist=false;
				break;
			}
		}
		if (exist)
		{
			mPlayerInfos.Add(playerInfo);
			mNeedRefresh = true;
		}
	}
	public void RemovePlayerInfo(int playerID)
	{
		foreach (PlayerInfo pInfo in mPlayerInfos)
		{
			if (pInfo.channelID==playerID)
			{
				// Stops at the first match, since continuing the foreach after Remove would make
				// the enumerator throw.
				mPlayerInfos.Remove(pInfo);
				break;
			}
		}
		// A redraw is flagged even when no entry matched.
		mNeedRefresh = true;

	}
	public void SendUpdatePlayersRequest(bool immediate)
	{
		if (immediate)
		{
			// Backdates the timer by 61 seconds so the check below passes at once: elapsed is
			// about 61, which is at least 60, and m_start is then reset to now.
			m_start = DateTime.Now.AddSeconds(-(REFRASH_PLAYER_DURATION+1));
		}
		TimeSpan r = DateTime.Now - m_start;
        if (r.TotalSeconds >= REFRASH_PLAYER_DURATION)
        {
            m_start = DateTime.Now; 
            
			//send message to server for updating played list.
            GetPlayerListRequest getPlayerListRequest = new GetPlayerListRequest();
            GameApp.GetInstance().GetNetworkManager().SendRequest(getPlayerListRequest);
        }
	}
}
