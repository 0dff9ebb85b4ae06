/// <summary>
/// Sends the PC_PickUpZombieFlag command with an empty, zero-byte body.
/// </summary>
public class PickUpZombieFlagRequest : Request
{
	public PickUpZombieFlagRequest()
	{
		requestID = (short)ENetworkCommand.PC_PickUpZombieFlag;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(0);
		return bb.GetBytes();
	}
}
