/*
 * Sends the new hp and the maximum hp as two ints, eight bytes, under PC_ChangeHp.
 */
using UnityEngine;

public class PlayerHpChangeRequest : Request
{
	protected int newHp;
	protected int maxHp;
	
	public PlayerHpChangeRequest(int hp, int maxHp)
	{
		requestID	= (short)ENetworkCommand.PC_ChangeHp;
		
		newHp = hp;
		this.maxHp = maxHp;
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(8);
		buf.AddInt(newHp);
		buf.AddInt(maxHp);
		return buf.GetBytes();
	}
	
}
