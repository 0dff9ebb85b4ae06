/// <summary>
/// Sends PC_Rebirth with a one-byte body: the spawn point, a byte, so 0 to 255.
/// </summary>
public class PlayerRebirthRequest : Request
{
	protected byte mSpawnPoint;

	public PlayerRebirthRequest(byte spawnPoint)
	{
		requestID = (short)ENetworkCommand.PC_Rebirth;
		mSpawnPoint = spawnPoint;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(1);
		bb.AddByte(mSpawnPoint);
		return bb.GetBytes();
	}
}
