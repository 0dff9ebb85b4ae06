/// <summary>
/// The slot goes out as a byte, as PickUpBombResponse reads it.
/// </summary>
public class PickUpBombRequest : Request
{
	protected int mPositionId;

	public PickUpBombRequest(int positionId)
	{
		requestID = (short)ENetworkCommand.PC_PickUpBomb;
		mPositionId = positionId;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(1);
		bb.AddByte((byte)mPositionId);
		return bb.GetBytes();
	}
}
