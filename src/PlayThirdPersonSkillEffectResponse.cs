/*
 * Reads a player ID and a byte cast to the request class's skill effect type; ProcessLogic does
 * nothing with them.
 */
using UnityEngine;

public class PlayThirdPersonSkillEffectResponse : Response 
{
    protected int playerID;
    protected PlayThirdPersonSkillEffectRequest.SkillEffectType effectType;
	public PlayThirdPersonSkillEffectResponse () { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
		playerID = bb.ReadInt();
		effectType = (PlayThirdPersonSkillEffectRequest.SkillEffectType)bb.ReadByte();
	}
	public override void ProcessLogic()
	{
	}
}
