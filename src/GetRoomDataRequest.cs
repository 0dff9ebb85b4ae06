/// <summary>
/// Asks for one room's data by GC_GetRoomData; its two-byte body holds only the room id, as a
/// short.
/// </summary>
public class GetRoomDataRequest : Request
{
	protected short mRoomId;

	public GetRoomDataRequest(short roomId)
	{
		requestID = (short)ENetworkCommand.GC_GetRoomData;
		mRoomId = roomId;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(2);
		bb.AddShort(mRoomId);
		return bb.GetBytes();
	}
}
