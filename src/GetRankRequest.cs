/// <summary>
/// Asks for the ranking by the GC_GetRank command, with an empty body.
/// </summary>
public class GetRankRequest : Request
{
	public GetRankRequest()
	{
		requestID = (short)ENetworkCommand.GC_GetRank;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(0);
		return bb.GetBytes();
	}
}
