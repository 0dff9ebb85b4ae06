/*
 * Shows one row of the lobby room list and lets the player select it. SetRoom copies a Room's
 * name, level requirement, player count, ping, lock, recommended, playing and game mode state into
 * the widgets. Clicking the row lights it and reports its id to the team room list, whose Update
 * turns the light off on every other row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoom : MonoBehaviour {

	public GameObject m_light;
    public UILabel m_roomName;
    public UILabel m_requireLv;
    public GameObject m_playerNum;
    public GameObject m_lock;
    public UISprite m_ping;
    public int m_id;
	public GameObject m_recommend;
	public GameObject m_Playing;
	public UILabel m_GameMode;

    List<GameObject> mJoinedPlayers = new List<GameObject>();

    void Awake()
    {
        // The icons p0 to p3 are looked up once, in order, so SetJoinedPlayerNum can show the
        // first N by index.
        var joinedPlayerNames = new string[] { "p0", "p1", "p2", "p3" };
        foreach (string n in joinedPlayerNames)
        {
            mJoinedPlayers.Add(m_playerNum.transform.FindChild(n).gameObject);
        }
    }
	public void	SetRoom(Room room, bool bRecommend)
	{
        m_roomName.text = room.getRoomName();
        // The room the player is already in is tinted green.
        if (room.getRoomID() == Lobby.GetInstance().GetCurrentRoomID())
        {
            m_roomName.color = new Color(0f, 1f, 0.23529412f);
        }
        m_requireLv.text = "Lv" + room.getMinJoinLevel();
        // A minimum of 1 hides the requirement; a higher minimum is shown in red when it exceeds
        // the local player's level, e.g. Lv5 for a level-3 player, and in white otherwise.
        if (room.getMinJoinLevel()== 1)
        {
            m_requireLv.gameObject.SetActive(false);
        }
        else
        {
            m_requireLv.gameObject.SetActive(true);
            if (room.getMinJoinLevel() > LocalPlayer.GetInstance().Level)
            {
                m_requireLv.color = Color.red;
            }
            else
            {
                m_requireLv.color = Color.white;
            }
        }
        SetJoinedPlayerNum(room.getJoinedPlayer());
        // Ping buckets: up to 100 gives PIN_l, up to 300 gives PIN_m, and anything above gives
        // PIN_h; e.g. 150 gives PIN_m.
        if (room.getPing() <= 100)
        {
            m_ping.spriteName = "PIN_l";
        }
        else if (room.getPing() <= 300)
        {
            m_ping.spriteName = "PIN_m";
        }
        else
        {
            m_ping.spriteName = "PIN_h";
        }
        m_ping.MakePixelPerfect();
        if (room.isHasPassword() == false)
        {
            NGUITools.SetActive(m_lock, false);
        }
        else
        {
            NGUITools.SetActive(m_lock, true);
        }

		if (bRecommend)
		{
			m_recommend.SetActive (true);
		}
		else
		{
			m_recommend.SetActive (false);
		}

		// set playing state
		m_Playing.SetActive(room.IsPlaying());

		// set gameMode state
		string gameModelString = (room.getGameMode()==0) ? "ONLINE_CF_MODE" : "ONLINE_FFA_MODE";
		// Game mode 0 shows the CF mode text, and any other value shows the FFA text.
		m_GameMode.text = LocalizationManager.GetInstance().GetString(gameModelString);
	}
    void OnClick()
    {
        Select();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Select()
	{
		m_light.SetActive (true);
        // Reports the selection by id to UITeam's room list; lights on other rows are turned off
        // by that list's per-frame CloseOthersRoom.
        UITeam.m_instance.m_roomList.Selection(m_id);
	}

	public void ActiveRoom() 
	{
		m_light.SetActive (true);
	}

	public void DisableRoom()
	{
		m_light.SetActive (false);
	}

    private void SetJoinedPlayerNum(int num)
    {
        for (int i = 0; i < mJoinedPlayers.Count; i++)
        {
            // e.g. num 2 shows p0 and p1 and hides p2 and p3; values above 4 show all icons, and 0
            // or less hides them all.
            if (i < num)
            {
                mJoinedPlayers[i].SetActive (true);
            }
            else
            {
                mJoinedPlayers[i].SetActive( false);
            }
        }
    }
}
