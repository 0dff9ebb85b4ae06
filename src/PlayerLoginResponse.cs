using UnityEngine;

/// <summary>
/// Login result: int channel id, which is this player's user id on the server.
/// </summary>
public class PlayerLoginResponse : Response
{
	protected int mChannelID;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mChannelID = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		// Responses compare ids with Lobby.GetChannelID and the HUD with LocalPlayer.GetUserID.
		Lobby.GetInstance().SetChannelID(mChannelID);
		LocalPlayer.GetInstance().SetUserID(mChannelID);
		if (UITeam.m_instance != null)
		{
			UITeam.m_instance.m_roomList.LoginSuccess();
		}
	}

	public override void ProcessRobotLogic(Robot robot)
	{
		robot.channelID = mChannelID;
		Debug.Log(robot.userName + " logged in as player " + mChannelID);
	}
}
