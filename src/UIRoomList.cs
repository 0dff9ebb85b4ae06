/*
 * Runs the lobby room list. When shown it logs in or requests rooms, receives lists through
 * BeginUpdateRooms, rebuilds row objects in the next LateUpdate, and tracks the selected room by
 * id for joining. SendUpdateRoomsRequest sends at most once per 60 seconds from Update unless a
 * caller forces an immediate request, and UpdateRoomsImmediate adds a 2-second guard and a loading
 * dialog. Pulling the list down past a threshold and letting it settle triggers such a refresh.
 * Message boxes call back into OnButtonClick, where the event id chooses between closing,
 * refreshing and leaving the lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRoomList : MonoBehaviour, InGameMenuListener, UIMsgListener {
	
	public GameObject m_roomTemplate;
	public GameObject m_container;
	public UILabel m_search;
	public GameObject m_createRoomBtn;
	public GameObject m_cancel;
	public GameObject m_join;
	public GameObject m_searchBtn;
	public GameObject m_refreshBtn;
	public GameObject m_leaderboardBtn;
	protected List<Room> m_roomList = new List<Room>();
	/// <summary>
	/// Row objects keyed by room id; filled by UpdateRooms and emptied by DestoryRooms.
	/// </summary>
	protected Dictionary<int, GameObject> m_rooms = new Dictionary<int, GameObject>();
	protected GameObject m_selected;
	protected GameObject m_refresh;
    public int m_currRoomId;
	/// <summary>
	/// While false, SendUpdateRoomsRequest keeps resetting the timer, so periodic requests stop;
	/// forced requests still go out.
	/// </summary>
	protected bool m_canRefresh = true;
	DateTime m_start;
	private const int REFRASH_ROOM_DURATION=60;
	/// <summary>
	/// Time of the last forced refresh, used by UpdateRoomsImmediate's 2-second guard.
	/// </summary>
	protected DateTime m_refreshTime;
	/// <summary>
	/// Resting local position of the container's parent, recorded in Start and compared against by
	/// the pull-down check in Update.
	/// </summary>
	protected Vector3 m_initContainer;
	protected bool m_updateRooms;
	private int m_recommendRoomNumber;
	/// <summary>
	/// Latched when the list is pulled down more than 50 units and cleared once the resulting
	/// refresh is sent.
	/// </summary>
	bool m_pulldownUpdate;
	private UIDraggablePanel m_dragPanel;
	// Use this for initialization
	void Awake () {
		NGUITools.SetActive(m_join, false);
		m_start = DateTime.Now;
        // -1 means no room is selected; Join stays hidden until UpdateRooms selects one.
        m_currRoomId = -1;
	}
	// Use this for initialization
	void Start () 
	{
		m_initContainer = m_container.transform.parent.localPosition;
		m_dragPanel = m_container.transform.parent.GetComponent<UIDraggablePanel>();
		
		UIEventListener uiListener	= UIEventListener.Get(m_createRoomBtn);
		uiListener.onClick		+= OnClickCreateRoom;
		
		uiListener	= UIEventListener.Get(m_cancel);
		uiListener.onClick		+= OnClickCancel;
		
		uiListener	= UIEventListener.Get(m_join);
		uiListener.onClick		+= OnClickJoin;
		
		uiListener	= UIEventListener.Get(m_searchBtn);
		uiListener.onClick		+= OnClickSearch;
		
		uiListener	= UIEventListener.Get(m_refreshBtn);
		uiListener.onClick		+= OnClickRefresh;
		
		uiListener	= UIEventListener.Get(m_leaderboardBtn);
		uiListener.onClick		+= OnClickLeaderBoard;
		
		// Registers for OnCloseButtonClick.
		InGameMenuManager.GetInstance().SetListener(this);
	}
	
	void OnEnable()
	{
		if (UITeam.m_instance != null)
		{			
			if(GameApp.GetInstance().IsConnectedToInternet())
			{
				SetRefreshFlag(true);
				// Stamping the refresh time here makes UpdateRoomsImmediate ignore calls within
				// the next 2 seconds.
				m_refreshTime = DateTime.Now;
				
				// Login as guest and show new room list.
				if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet)
				{
					// Online the list is requested only from LoginSuccess. Event id 18
					// leads to the close-and-exit-lobby branch of OnButtonClick.
					LoginAsUser();
					UILoadingNet.m_instance.ShowSystem( LocalizationManager.GetInstance().GetString("MSG_NET_LOGIN_TIMEOUT"), 10 , 18, this);
					Debug.Log("Login...");
				}
				else // already login, show room list.
				{
					SendUpdateRoomsRequest(true);
				}
			}
			else
			{
				// Event 11 makes OnButtonClick exit the lobby without closing the message.
				UILoadingNet.m_instance.ShowSystem(LocalizationManager.GetInstance().GetString("MSG_NET_CAN_NOT_ACCESS_SERVER"), 1, 11, this); 
			}
		}
	}
    /// <summary>
    /// Shows daily rewards when that flag is set, then forces a room list request.
    /// </summary>
    public void LoginSuccess()
    {
		if (UITeam.giftDaily) {
			UITeam.m_instance.m_rewards.SetActive(true);
		}
        SendUpdateRoomsRequest(true);
    }
	void OnDisable()
	{

	}
	void OnDestroy()
	{
		// Destroys the row objects this list created.
		DestoryRooms();
	}
	//=========================
	// Update is called once per frame
	void Update () {
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			SendUpdateRoomsRequest(false);
		}

		if (m_refresh != null) {
			float temp = 50f ;
			// e.g. with a rest y of 0, y = -60 is below -50, so the sprite switches to update and
			// the refresh is latched.
			if (m_container.transform.parent.localPosition.y < m_initContainer.y - temp) {
				UISprite refreshSprite = m_refresh.transform.FindChild("Sprite").GetComponent<UISprite>();
				if(!refreshSprite.spriteName.Equals("update")) {
					refreshSprite.spriteName="update";
					refreshSprite.MakePixelPerfect();
				}
				m_pulldownUpdate = true;
			}else if( Mathf.Abs(m_container.transform.parent.localPosition.y - m_initContainer.y )<= 10f ) {
				UISprite refreshSprite = m_refresh.transform.FindChild("Sprite").GetComponent<UISprite>();
				if(!refreshSprite.spriteName.Equals("pulldown")) {
					refreshSprite.spriteName="pulldown";
					refreshSprite.MakePixelPerfect();
				}	
				if ( m_dragPanel!=null && !m_dragPanel.IsMoving() && m_pulldownUpdate) {
					// In POLL state , could send request.
					Debug.Log("UpdateRoomsImmediate--------------");
					UpdateRoomsImmediate();
					m_pulldownUpdate = false;
				}
			}
		}
        // Runs every frame, so only the selected row keeps its light however many rows a click
        // lit.
        CloseOthersRoom(this.m_currRoomId);
	}
	
	
	void LateUpdate () 
	{
		// Rebuilding here instead of in BeginUpdateRooms runs it once per frame after Update, even
		// if several lists arrived.
		if (m_updateRooms)
		{
			m_updateRooms = false;
			UpdateRooms();
		}	
	}
	
	public void SendGetRoomData(int id)
	{
		// The id is narrowed to short for the request.
		GetRoomDataRequest getRoomDataRequest = new GetRoomDataRequest((short)id);
		GameApp.GetInstance().GetNetworkManager().SendRequest(getRoomDataRequest);
		Debug.Log("get room data......................");
	}
	
	public void ActiveRoom(GameObject go)
	{
	}
	public void JoinRoomSuccess()
	{
        UITeam.m_instance.SetMenuClose(false);

        UILoadingNet.m_instance.Hide();

	}
	
	public void JoinRoomFailed()
	{
		// Hides the password panel, and the message uses event 13 so that closing it also
		// refreshes the list.
		if (UITeam.m_instance.m_password.activeSelf)
		{
			UITeam.m_instance.m_password.SetActive(false);
		}
        UILoadingNet.m_instance.Hide();

        UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("MSG_NET_JOIN_FAILED"), 2, 13);
	}

	
	public void UpdateRoomsImmediate()
	{
		TimeSpan r = DateTime.Now - m_refreshTime;
		// Calls less than 2 seconds after the last forced refresh are ignored, e.g. a second click
		// after 1.5 s sends nothing.
		if (r.TotalSeconds>=2)
		{
            UILoadingNet.m_instance.Show(LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT"), 3, 12, this);
			SendUpdateRoomsRequest(true);
			m_refreshTime = DateTime.Now;
			Debug.Log("send update..");
		}
	}
	public void SendUpdateRoomsRequest(bool immediate)
	{
        // The reset comes before the immediate backdate, so a forced request still passes while
        // refreshing is disabled.
        if (!m_canRefresh)
        {
            m_start = DateTime.Now;
        }
		if (immediate)
		{
			m_start = DateTime.Now.AddSeconds(-(REFRASH_ROOM_DURATION+1));
		}
		
		TimeSpan r = DateTime.Now - m_start;
        if (r.TotalSeconds >= REFRASH_ROOM_DURATION)
        {
            m_start = DateTime.Now; 
			// A non-empty search box sends a search for its lowercased, trimmed text, e.g. " Abc "
			// becomes "abc"; otherwise a room list is requested with the player's level.
			string lowerText = m_search.text.ToLower().Trim();
        	if (string.IsNullOrEmpty(lowerText) == false)
			{
				Debug.Log ("lowerText:" + lowerText);
				SearchRoomRequest searchRoomRequest= new SearchRoomRequest(lowerText);
				GameApp.GetInstance().GetNetworkManager().SendRequest(searchRoomRequest);
			}
			else
			{	
				short minLevel = (short)LocalPlayer.GetInstance().Level;
				GetRoomListRequest getRoomListRequest = new GetRoomListRequest(2, minLevel);
				GameApp.GetInstance().GetNetworkManager().SendRequest(getRoomListRequest);
			}
        }
	}
	
	
	public void Selection(int roomId) 
	{
        // Unknown ids are ignored; a known id becomes current and its room name is stored in
        // Lobby, where the player list screen reads it.
        if (m_rooms.ContainsKey(roomId))
        {
            GameObject roomGo = m_rooms[roomId];
            m_currRoomId = roomId;


            foreach (Room room in m_roomList)
            {
                if (room.getRoomID() == roomId)
                {
                    Lobby.GetInstance().SetUserName(room.getRoomName());
                    break;
                }
            }
        }
	}

    public void CloseOthersRoom(int exceptRoomId)
    {
        foreach (KeyValuePair<int, GameObject> kv in m_rooms)
        {
            // Null values are skipped for row objects that are already destroyed.
            if (kv.Value != null && kv.Key != exceptRoomId)
            {
                UIRoom room = kv.Value.GetComponent<UIRoom>();
                room.DisableRoom();
            }
        }
    }
	
	public void BeginUpdateRooms(List<Room> roomList, int recommendRoomNumber)
	{
        UILoadingNet.m_instance.Hide();
		m_roomList.Clear();
		foreach (Room room in roomList)
		{
			m_roomList.Add(room);
		}
        // Old rows go before the new list is built in LateUpdate.
        DestoryRooms();
		m_recommendRoomNumber = recommendRoomNumber;
		Debug.Log ("roomList: " + m_roomList.Count);
		m_updateRooms = true;
	}
	private void UpdateRooms()
	{
		NGUITools.SetActive(m_join, false); 
		UserState us = GameApp.GetInstance().GetUserState();
		
		
		//grid to container
		Transform gridTransform = m_container.transform;
		int rCount = m_roomList.Count;
		MultiPlayerManage multiPlayerManage = this.gameObject.GetComponent<MultiPlayerManage>();
		
		for (int i=0; i<rCount; i++)
		{
			GameObject roomGo =  multiPlayerManage.CreateRoom(i);
			
			Room room = m_roomList[i];
			UIRoom uiRoom = roomGo.GetComponent<UIRoom>();
			bool recommend ;
			// The first m_recommendRoomNumber rows are flagged, e.g. with 2, rows 0 and 1.
			if( i < m_recommendRoomNumber )
				recommend = true;
			else
				recommend = false;
			uiRoom.SetRoom(room, recommend);
			uiRoom.m_id = room.getRoomID();
			BoxCollider bc = roomGo.collider as BoxCollider;
		
			// Room ids in one list must be distinct, since Dictionary.Add throws on a repeated
			// key.
			m_rooms.Add(room.getRoomID(),roomGo);
		}
		// With nothing selected, or the selected room gone, the first room is selected. Join appears
		// only when a room is selected and the list is not empty.
		if ((m_currRoomId == -1 || !m_rooms.ContainsKey(m_currRoomId)) && m_roomList.Count > 0)
		{
			Selection(m_roomList[0].getRoomID());
		}
        if (m_currRoomId != -1 && m_roomList.Count > 0)
        {
            NGUITools.SetActive(m_join, true);
        }
	}
	
	public void OnClickCreateRoom(GameObject go)
	{
		// Swaps this panel for the create-room panel.
		UITeam.m_instance.m_roomList.gameObject.SetActive(false);
		UITeam.m_instance.m_createRoom.SetActive(true);
	}
	
	public void OnClickCancel(GameObject go)
	{
        UITeam.m_instance.ExitLobby();
	}
	
	/// <summary>
	/// Reads the selected id from UITeam's room list instead of this instance's field, and returns
	/// null when nothing matches, e.g. for -1.
	/// </summary>
	public Room GetCurRoom( )
	{
		foreach (Room r in m_roomList)
		{
			if (r.getRoomID()==UITeam.m_instance.m_roomList.m_currRoomId)
			{
				return r;//room found!
			}
		}
		return null;
	}
	
	
	public void OnClickJoin(GameObject go)
	{
		Room room = GetCurRoom();
		if (room ==null) return;
		// The level check comes first, then the password check, and only then the join request.
		if ( LocalPlayer.GetInstance().Level < room.getMinJoinLevel() )
		{
            UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("MSG_NET_LEVEL_MISMATCH_JOIN_FAILED"), 2, 13);
		}
		else if (room.isHasPassword()) //need password
		{
			// Periodic refresh stops while the password panel is open.
			SetRefreshFlag(false);
			UITeam.m_instance.m_password.SetActive(true);
		}
		else
		{
			// Leaves the current room first, then sends the room id, level and ping; the loading
			// dialog reports its event 12 timeout to UITeam's room list.
			GameApp.GetInstance().GetGameWorld().LeaveCurrentRoom();
			JoinRoomRequest joinRoomRequest = new JoinRoomRequest((short)UITeam.m_instance.m_roomList.m_currRoomId, (short)LocalPlayer.GetInstance().Level, TimeManager.GetInstance().Ping);
			GameApp.GetInstance().GetNetworkManager().SendRequest(joinRoomRequest);
			UILoadingNet.m_instance.Show(LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT_JOIN_FAILED"), 10, 12, UITeam.m_instance.m_roomList);

		}
	}
	
    public void OnClickRefresh(GameObject go)
    {
        // Forces a request without the 2-second guard or a loading dialog.
        SendUpdateRoomsRequest(true);
    }
    
	public void OnClickSearch(GameObject go)
	{
		Debug.Log("searching....");
		// The search text itself is read inside SendUpdateRoomsRequest.
		UpdateRoomsImmediate();
	}
	
	public void OnClickLeaderBoard(GameObject go)
	{
		bool cando = true;
		
		if (cando)
		{
            // Event 18 makes a timeout of this dialog close it and exit the lobby.
            UILoadingNet.m_instance.ShowSystem(LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT"), 30, 18, this);
			GetRankRequest getRankRequest = new GetRankRequest();// start get ranks from server...
			GameApp.GetInstance().GetNetworkManager().SendRequest(getRankRequest);
		}
		else
		{
            UIMessageBox.GetInstance().PopWarningManage.ShowTip("MSG_NO_LEADERBOARD");
		}
	}
	
	
	/// <summary>
	/// Both branches create the network, log in with the device UUID as user name, let
	/// Economic.OnlineCheck adjust the request by ref before sending, record the sync time, and
	/// clear IsGuest. They differ only in the stat source: GameWorld maxima off iPhone, and
	/// LocalPlayer values cast to int on iPhone.
	/// </summary>
	public static void LoginAsUser()
	{
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            string guestId = GameApp.GetInstance().UUID;
            Lobby.GetInstance().SetUserName(GameApp.GetInstance().GetUserState().GetRoleName());

            NetworkManager networkManager = GameApp.GetInstance().CreateNetwork();
            PlayerLoginRequest playerLoginRequest = new PlayerLoginRequest();
            playerLoginRequest.userName = guestId;
            playerLoginRequest.passWord = "123";
            playerLoginRequest.version = GlobalState.version;
            playerLoginRequest.hp = GameWorld.GetInstance().GetMaxHP();
            playerLoginRequest.atk = GameWorld.GetInstance().GetMaxAtk();
            playerLoginRequest.def = GameWorld.GetInstance().GetMaxDef();
            Economic.GetInstance().OnlineCheck(ref playerLoginRequest);

            Debug.Log("hp = " + playerLoginRequest.hp + ", atk = " + playerLoginRequest.atk + ", def = " + playerLoginRequest.def);

            networkManager.SendRequest(playerLoginRequest);
            TimeManager.GetInstance().LastSynTime = Time.time;
            Lobby.GetInstance().IsGuest = false;
        }
        else
        {
            string guestId = GameApp.GetInstance().UUID;
            Lobby.GetInstance().SetUserName(GameApp.GetInstance().GetUserState().GetRoleName());

            NetworkManager networkManager = GameApp.GetInstance().CreateNetwork();
            PlayerLoginRequest playerLoginRequest = new PlayerLoginRequest();
            playerLoginRequest.userName = guestId;
            playerLoginRequest.passWord = "123";
            playerLoginRequest.version = GlobalState.version;
            playerLoginRequest.hp = LocalPlayer.GetInstance().MaxHp;
            playerLoginRequest.atk = (int)LocalPlayer.GetInstance().AttackPower;
            playerLoginRequest.def = (int)LocalPlayer.GetInstance().DefensePower;
            Economic.GetInstance().OnlineCheck(ref playerLoginRequest);
            networkManager.SendRequest(playerLoginRequest);
            TimeManager.GetInstance().LastSynTime = Time.time;
            Lobby.GetInstance().IsGuest = false;
        }
	}
	public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
        Debug.Log("onButton...."+whichMsg.EventId);
        // Events 17 and 18 close and exit; 11 exits only; 13 closes and refreshes; 12, 14, 15, 16
        // and 19 just close.
        if (whichMsg.EventId == 17 || whichMsg.EventId == 18)
		{
            UIMsgBox.instance.CloseMessage();
			UITeam.m_instance.ExitLobby();
		}
		else if (whichMsg.EventId == 11)
		{
			UITeam.m_instance.ExitLobby();
		}
        else if (whichMsg.EventId == 19)
        {
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 13)
        {
            UIMsgBox.instance.CloseMessage();
            UpdateRoomsImmediate();
        }
        else if (whichMsg.EventId == 12)
        {
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 15)
        {
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 16)
        {
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 14)
        {
            UIMsgBox.instance.CloseMessage();
        }
    }
	
    public void SetRefreshFlag(bool bRefresh)
    {
        m_canRefresh = bRefresh;
    }
    #region InGameMenu Listener Method
    
    public void OnCloseButtonClick()
    {
		Debug.Log("OnCloseButtonClick..."+ Lobby.GetInstance().GetCurrentRoomID());
		// The game server connection is closed only when the player is not in a room.
		if (Lobby.GetInstance().GetCurrentRoomID() == -1)
        {
            GameApp.GetInstance().CloseConnectionGameServer();
        }
    }
    #endregion
    
    public void DestoryRooms()
    {
        foreach (int key in m_rooms.Keys)
        {
            Destroy(m_rooms[key]);
        }
        // Cleared after the loop, since changing the dictionary while enumerating its keys would
        // throw.
        m_rooms.Clear();
    }
}
