/// <summary>
/// Asks for the player list with the GC_GetPlayerList command and an empty body.
/// </summary>
public class GetPlayerListRequest : Request
{
	public GetPlayerListRequest()
	{
		requestID = (short)ENetworkCommand.GC_GetPlayerList;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(0);
		return bb.GetBytes();
	}
}
