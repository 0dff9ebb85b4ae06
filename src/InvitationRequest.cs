/// <summary>
/// The room master's start: the server starts the game for the whole room.
/// </summary>
public class InvitationRequest : Request
{
	protected int mUserId;

	public InvitationRequest(int userId)
	{
		requestID = (short)ENetworkCommand.GC_Invitation;
		mUserId = userId;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddInt(mUserId);
		return bb.GetBytes();
	}
}
