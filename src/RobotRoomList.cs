using System.Collections.Generic;

/// <summary>
/// A robot's view of the room list (the robot's stand-in for UIRoomList).
/// </summary>
public class RobotRoomList
{
	protected List<Room> mRooms = new List<Room>();

	public void SetRooms(List<Room> rooms)
	{
		mRooms = rooms;
	}

	/// <summary>
	/// The first room that is not playing and has room for one more, or null.
	/// </summary>
	public RobotRoom FindIdleRoom()
	{
		foreach (Room room in mRooms)
		{
			if (!room.IsPlaying() && room.getJoinedPlayer() < 4)
			{
				RobotRoom robotRoom = new RobotRoom();
				robotRoom.roomID = (short)room.getRoomID();
				robotRoom.rrState = RobotRoomState.Idle;
				return robotRoom;
			}
		}
		return null;
	}
}
