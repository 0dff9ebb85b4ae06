/// <summary>
/// Shows a skill effect on another client; laid out as PlayThirdPersonSkillEffectResponse reads
/// it. No present code sends it.
/// </summary>
public class PlayThirdPersonSkillEffectRequest : Request
{
	public enum SkillEffectType
	{
	}

	protected int mPlayerId;
	protected SkillEffectType mEffectType;

	public PlayThirdPersonSkillEffectRequest(int playerId, SkillEffectType effectType)
	{
		requestID = (short)ENetworkCommand.PC_PlayThirdPersonSkillEffect;
		mPlayerId = playerId;
		mEffectType = effectType;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(5);
		bb.AddInt(mPlayerId);
		bb.AddByte((byte)mEffectType);
		return bb.GetBytes();
	}
}
