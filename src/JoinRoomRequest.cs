/// <summary>
/// The answer is a JoinRoomResponse, then a PlayerSpawnResponse for each member.
/// </summary>
public class JoinRoomRequest : Request
{
	protected short mRoomId;
	protected short mLevel;
	protected int mPing;

	public JoinRoomRequest(short roomId, short level, int ping)
	{
		requestID = (short)ENetworkCommand.GC_JoinRoom;
		mRoomId = roomId;
		mLevel = level;
		mPing = ping;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(8);
		bb.AddShort(mRoomId);
		bb.AddShort(mLevel);
		bb.AddInt(mPing);
		return bb.GetBytes();
	}
}
