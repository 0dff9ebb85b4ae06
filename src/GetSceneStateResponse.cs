/*
 * Handles the server's answer to a scene-state request. On success it stops time sync, flags that
 * room data is needed and starts the battle state on a fixed map. On failure it removes all remote
 * players, clears the current room ID and, if the room list is active, reports a failed join to
 * it. Robots instead move to a fixed position and switch to their playing state.
 */
using UnityEngine;

class GetSceneStateResponse : Response
{
    private const byte FAILED = 0;
    private const byte SUCCESS = 1;

    protected byte status;

    public GetSceneStateResponse() { }

    public override void ReadData( byte[] data )
    {
        BytesBuffer bb = new BytesBuffer(data);
        status = bb.ReadByte();

    }

    public override void ProcessLogic()
    {
        // The loading indicator is hidden for both outcomes.
        UILoadingNet.m_instance.Hide();
        if ( status == SUCCESS )
        {
            TimeManager.GetInstance().SynStop();	//	在载入场景时不进行时间同步
			Lobby.GetInstance().NeedRoomData = true;

            string sMapName = "Multiplayer_mp01";
            GameStateController.sBeginBattleState(sMapName);

        }
        else
        {
            GameWorld.GetInstance().RemoveAllRemotePlayers();
            Lobby.GetInstance().SetCurrentRoomID(-1);

            if (UITeam.m_instance.m_roomList.gameObject.active)
            {
                UITeam.m_instance.m_roomList.JoinRoomFailed();
            }
        }
    }

    public override void ProcessRobotLogic(Robot robot)
    {
        // Robots are moved to a fixed spot and start playing.
        robot.o.transform.position = new Vector3(-10, 0.1f, -10);
        robot.SetState(robot.playingState);
    }
}
