using UnityEngine;

/// <summary>
/// The create-room panel (UITeam.m_createRoom): create opens a room named after the player, in
/// the mode checked (free for all or catch flag), with the player as its master; the room is
/// entered on the answer (JoinRoomResponse). Cancel goes back to the room list.
/// </summary>
public class UICreateRoom : MonoBehaviour
{
    public GameObject m_create;
    public GameObject m_cancel;
    public UICheckbox m_freeForAll;

    void Start()
    {
        UIEventListener.Get(m_create).onClick += OnClickCreate;
        UIEventListener.Get(m_cancel).onClick += OnClickCancel;
    }

    public void OnClickCreate(GameObject go)
    {
        Mode mode = m_freeForAll.isChecked ? Mode.FreeForAll : Mode.CatchFlag;
        string roomName = GameApp.GetInstance().GetUserState().GetRoleName() + "'s room";
        // The new room is not in the room list: its title (shown by UIPlayerList) and its mode
        // are the ones chosen here.
        Lobby.GetInstance().SetUserName(roomName);
        GameApp.GetInstance().GetGameMode().ModePlay = mode;
        Lobby.GetInstance().IsMidWay = false;
        GameApp.GetInstance().GetGameWorld().LeaveCurrentRoom();
        CreateRoomRequest request = new CreateRoomRequest(roomName, -1, 2, false, (int)mode, 0, 1,
            TimeManager.GetInstance().Ping, 0, 11, string.Empty, 0, 0, 10, 0, 0, 0);
        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        UILoadingNet.m_instance.Show(LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT"), 10, 12, UITeam.m_instance.m_roomList);
    }

    public void OnClickCancel(GameObject go)
    {
        UITeam.m_instance.EnterLobby();
    }
}
