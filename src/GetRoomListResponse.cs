using System.Collections.Generic;

/// <summary>
/// Answer to GetRoomListRequest and SearchRoomRequest: int number of recommended rooms (the first
/// ones), short room count, then each Room.
/// </summary>
public class GetRoomListResponse : Response
{
	protected int mRecommendNumber;
	protected List<Room> mRooms = new List<Room>();

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mRecommendNumber = bb.ReadInt();
		int count = bb.ReadShort();
		for (int i = 0; i < count; i++)
		{
			mRooms.Add(Room.CreateFrom(bb));
		}
	}

	public override void ProcessLogic()
	{
		if (UITeam.m_instance != null)
		{
			UITeam.m_instance.m_roomList.BeginUpdateRooms(mRooms, mRecommendNumber);
		}
	}

	public override void ProcessRobotLogic(Robot robot)
	{
		robot.uiScript.SetRooms(mRooms);
	}
}
