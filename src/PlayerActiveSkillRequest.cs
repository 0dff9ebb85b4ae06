/// <summary>
/// Sends PC_ActiveSkill with a four-byte body: the user id passed in, written as one int.
/// </summary>
public class PlayerActiveSkillRequest : Request
{
	protected int mUserId;

	public PlayerActiveSkillRequest(int userId)
	{
		requestID = (short)ENetworkCommand.PC_ActiveSkill;
		mUserId = userId;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddInt(mUserId);
		return bb.GetBytes();
	}
}
