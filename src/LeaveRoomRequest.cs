/// <summary>
/// Tells the server this client leaves its room: GC_LeaveRoom, with an empty body.
/// </summary>
public class LeaveRoomRequest : Request
{
	public LeaveRoomRequest()
	{
		requestID = (short)ENetworkCommand.GC_LeaveRoom;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(0);
		return bb.GetBytes();
	}
}
