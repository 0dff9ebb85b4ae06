using UnityEngine;

/// <summary>
/// Answer to JoinRoomRequest and CreateRoomRequest: byte status (1 joined), short room id, bool
/// whether this player is the room's master.
/// </summary>
public class JoinRoomResponse : Response
{
	protected byte mStatus;
	protected short mRoomID;
	protected bool mIsMaster;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mStatus = bb.ReadByte();
		mRoomID = bb.ReadShort();
		mIsMaster = bb.ReadBool();
	}

	public override void ProcessLogic()
	{
		if (mStatus == 1)
		{
			Lobby.GetInstance().SetCurrentRoomID(mRoomID);
			Lobby.GetInstance().IsMasterPlayer = mIsMaster;
			// The match is played in the joined room's mode (0 catch flag, 1 free for all). The
			// master has just created its room, whose mode the create-room panel set.
			Room room = UITeam.m_instance.m_roomList.GetCurRoom();
			if (room != null && !mIsMaster)
			{
				GameApp.GetInstance().GetGameMode().ModePlay = (Mode)room.getGameMode();
				Lobby.GetInstance().IsMidWay = room.IsPlaying();
			}
			UITeam.m_instance.m_roomList.JoinRoomSuccess();
		}
		else
		{
			UITeam.m_instance.m_roomList.JoinRoomFailed();
		}
	}

	public override void ProcessRobotLogic(Robot robot)
	{
		robot.sendingCreatingRoomRequest = false;
		robot.sendingJoingRequest = false;
		if (mStatus == 1)
		{
			Debug.Log(robot.userName + (mIsMaster ? " created room " : " joined room ") + mRoomID);
			robot.SetState(mIsMaster ? robot.masterInRoomState : robot.inRoomState);
		}
	}
}
