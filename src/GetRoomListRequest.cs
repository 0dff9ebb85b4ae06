/// <summary>
/// Asks for the room list; mode 2 (Mode.All) lists both modes. The answer is a GetRoomListResponse.
/// </summary>
public class GetRoomListRequest : Request
{
	protected short mMode;
	protected short mMinLevel;

	public GetRoomListRequest(int mode, short minLevel)
	{
		requestID = (short)ENetworkCommand.GC_GetRoomList;
		mMode = (short)mode;
		mMinLevel = minLevel;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddShort(mMode);
		bb.AddShort(mMinLevel);
		return bb.GetBytes();
	}
}
