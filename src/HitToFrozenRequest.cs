/// <summary>
/// Freezes or stuns a remote player for the given time; laid out as HitToFrozenResponse reads it.
/// </summary>
public class HitToFrozenRequest : Request
{
	protected NetworkID mNetworkId;
	protected float mDuration;
	protected Frozen mType;

	public HitToFrozenRequest(RemotePlayer player, float duration, Frozen type)
	{
		requestID = (short)ENetworkCommand.PC_HitToFrozen;
		mNetworkId = player.GetNetworkID();
		mDuration = duration;
		mType = type;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(10);
		mNetworkId.Write(bb);
		bb.AddFloat(mDuration);
		bb.AddByte((byte)mType);
		return bb.GetBytes();
	}
}
