/// <summary>
/// Sends the GC_StartGame command with an empty body.
/// </summary>
public class StartGameRequest : Request
{
	public StartGameRequest()
	{
		requestID = (short)ENetworkCommand.GC_StartGame;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(0);
		return bb.GetBytes();
	}
}
