/// <summary>
/// Creates a room with the sender as its master. Only the robots send it (RobotIdleState); the
/// arguments whose meaning no caller shows are taken and not sent.
/// </summary>
public class CreateRoomRequest : Request
{
	protected string mRoomName;
	protected short mMaxPlayer;
	protected bool mHasPassword;
	protected byte mGameMode;
	protected short mMinLevel;
	protected int mPing;
	protected string mPassword;

	public CreateRoomRequest(string roomName, int roomId, int maxPlayer, bool hasPassword, int gameMode, int arg5,
		int minLevel, int ping, int arg8, int arg9, string password, int arg11, int arg12, int arg13, int arg14,
		int arg15, int arg16)
	{
		requestID = (short)ENetworkCommand.GC_CreateRoom;
		mRoomName = roomName;
		mMaxPlayer = (short)maxPlayer;
		mHasPassword = hasPassword;
		mGameMode = (byte)gameMode;
		mMinLevel = (short)minLevel;
		mPing = ping;
		mPassword = password;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(BytesBuffer.GetStringByteLength(mRoomName) + BytesBuffer.GetStringByteLength(mPassword) + 10);
		bb.AddString(mRoomName);
		bb.AddShort(mMaxPlayer);
		bb.AddBool(mHasPassword);
		bb.AddString(mPassword);
		bb.AddByte(mGameMode);
		bb.AddShort(mMinLevel);
		bb.AddInt(mPing);
		return bb.GetBytes();
	}
}
