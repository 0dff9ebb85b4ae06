/// <summary>
/// Sends PC_PickVenus with a four-byte body holding only the int uid given.
/// </summary>
public class PickVenusRequest : Request
{
	protected int mUid;

	public PickVenusRequest(int uid)
	{
		requestID = (short)ENetworkCommand.PC_PickVenus;
		mUid = uid;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddInt(mUid);
		return bb.GetBytes();
	}
}
