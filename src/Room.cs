/// <summary>
/// One room of the server's room list, as GetRoomListResponse reads it.
/// </summary>
public class Room
{
	protected int mRoomID;
	protected string mRoomName;
	protected int mMinJoinLevel;
	protected bool mHasPassword;
	protected int mJoinedPlayer;
	protected int mPing;
	protected bool mPlaying;
	protected int mGameMode;

	/// <summary>
	/// short id, string name, short min level, bool password, byte joined, short ping, bool
	/// playing, byte mode (0 catch flag, 1 free for all).
	/// </summary>
	public static Room CreateFrom(BytesBuffer bb)
	{
		Room room = new Room();
		room.mRoomID = bb.ReadShort();
		room.mRoomName = bb.ReadString();
		room.mMinJoinLevel = bb.ReadShort();
		room.mHasPassword = bb.ReadBool();
		room.mJoinedPlayer = bb.ReadByte();
		room.mPing = bb.ReadShort();
		room.mPlaying = bb.ReadBool();
		room.mGameMode = bb.ReadByte();
		return room;
	}

	public int getRoomID() { return mRoomID; }
	public string getRoomName() { return mRoomName; }
	public int getMinJoinLevel() { return mMinJoinLevel; }
	public bool isHasPassword() { return mHasPassword; }
	public int getJoinedPlayer() { return mJoinedPlayer; }
	public int getPing() { return mPing; }
	public bool IsPlaying() { return mPlaying; }
	public int getGameMode() { return mGameMode; }
}
