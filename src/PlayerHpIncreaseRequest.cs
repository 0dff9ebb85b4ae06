/*
 * Reports an hp increase on a unit as a PC_HpIncrease request. The request fills a
 * PlayerHpIncreaseMsg from the unit's NetworkID, the amount and the hitter id. GetBody then sizes
 * a buffer with GetSize and lets the message write itself into it.
 */
using UnityEngine;

public class PlayerHpIncreaseMsg
{
	public NetworkID unit;
	public short increaseHp;
	public int hp;
    public int hitterId;
	
	public int GetSize()
	{
		int size = 4+ 1 + 2 + 4 + 4;
		return size;
	}
	
	public void Write(BytesBuffer buf)
	{
		buf.AddInt(unit.channelId);
		buf.AddByte(unit.assistId);
		buf.AddShort(increaseHp);
		buf.AddInt(hitterId);
	}
	
	public void Read(BytesBuffer buf)
	{
		unit = new NetworkID();
		unit.channelId = buf.ReadInt();
		unit.assistId = buf.ReadByte();
		increaseHp = buf.ReadShort();
		hp = buf.ReadInt();
	}	
}

public class PlayerHpIncreaseRequest : Request
{
	protected PlayerHpIncreaseMsg mHpIncreaseMsg;
	
	public PlayerHpIncreaseRequest(GameUnit unit, short increaseHp, int hitterId)
	{
		requestID	= (short)ENetworkCommand.PC_HpIncrease;
		
		mHpIncreaseMsg = new PlayerHpIncreaseMsg();
		// The unit must not be null, since its NetworkID is read directly.
		mHpIncreaseMsg.unit = unit.GetNetworkID();
		
		mHpIncreaseMsg.increaseHp = increaseHp;
        mHpIncreaseMsg.hitterId = hitterId;
	}
	
	public override byte[] GetBody()
	{	
		int size = mHpIncreaseMsg.GetSize();
		
		BytesBuffer buf = new BytesBuffer(size);
		mHpIncreaseMsg.Write(buf);
		
		return buf.GetBytes();
	}
}
