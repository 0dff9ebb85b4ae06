/*
 * Sends a change to a unit's defense power as PC_PlayerPropertyChange: the unit's NetworkID
 * followed by the value, seven bytes in all. The request builds a PlayerPropertyChangeMsg, and
 * GetBody lets it write into a buffer sized by GetSize.
 */
using UnityEngine;

public class PlayerPropertyChangeMsg
{
	public NetworkID who;
	public float improvedDefensePower;
	
	public int GetSize()
	{
		int size = 4 + 1 + 2;
		return size;
	}
	
	public void Write(BytesBuffer buf)
	{
        buf.AddInt(who.channelId);
        buf.AddByte(who.assistId);
		// Defense is kept to tenths: 12.56 is sent as 125 and read back as 12.5.
		buf.AddShort((short) (10 * improvedDefensePower));
	}
	
	public void Read(BytesBuffer buf)
	{
        who = new NetworkID(buf.ReadInt(), buf.ReadByte());
		improvedDefensePower = 0.1f * buf.ReadShort();
	}	
}

public class PlayerPropertyChangeRequest : Request
{
	private PlayerPropertyChangeMsg mPlayerPropertyChangeMsg;

	public PlayerPropertyChangeRequest(GameUnit who, float defensePower)
	{
		requestID	= (short)ENetworkCommand.PC_PlayerPropertyChange;
		
		mPlayerPropertyChangeMsg = new PlayerPropertyChangeMsg();
        mPlayerPropertyChangeMsg.who = who.GetNetworkID();
		mPlayerPropertyChangeMsg.improvedDefensePower = defensePower;
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(mPlayerPropertyChangeMsg.GetSize());
		
		mPlayerPropertyChangeMsg.Write (buf);
		return buf.GetBytes();
	}
}
