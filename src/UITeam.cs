using UnityEngine;

/// <summary>
/// Online lobby panel: the room list, the joined room's player list, and the create-room,
/// password and leaderboard panels over them.
/// </summary>
public class UITeam : MonoBehaviour
{
    public static UITeam m_instance;
    // Set when a daily gift waits; the rewards panel opens after login.
    public static bool giftDaily;

    public UIRoomList m_roomList;
    public GameObject m_playerList;
    public GameObject m_createRoom;
    public GameObject m_password;
    public GameObject m_rewards;
    public GameObject m_leaderboard;

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Back to the room list, closing whatever panel is over it.
    /// </summary>
    public void EnterLobby()
    {
        SetMenuClose(true);
        NGUITools.SetActive(m_password, false);
        NGUITools.SetActive(m_leaderboard, false);
    }

    /// <summary>
    /// Leaves the online menu for the start page.
    /// </summary>
    public void ExitLobby()
    {
        InGameMenuManager.GetInstance().CloseMenu();
        PageSwitch.GetInstance().HandleMessage(PageMessage.PageStart, gameObject);
    }

    /// <summary>
    /// True shows the room list, false the player list of the joined room; either closes the
    /// create-room panel.
    /// </summary>
    public void SetMenuClose(bool showRoomList)
    {
        NGUITools.SetActive(m_createRoom, false);
        NGUITools.SetActive(m_roomList.gameObject, showRoomList);
        NGUITools.SetActive(m_playerList, !showRoomList);
    }
}
