/*
 * Reports a heal, with any buffs it applies, as a PC_HP_Healed request. The request copies the
 * caster, recipient, amount and buffs into a PlayerOnHealMsg. GetBody sizes a buffer with GetSize
 * before the message writes itself into it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerOnHealMsg
{
	public NetworkID caster;
	public NetworkID recipient;
	public short addedHp;
    public int hp;
	public List<BuffInfo> buffInfos = new List<BuffInfo>();
	
	public int GetSize()
	{
		// The fixed part is 13 bytes for the two ids, the amount and the count, plus seven for
		// each buff, so two buffs give 27.
		int size = 4 + 1 + 4 + 1 + 2 + 1 + 7 * buffInfos.Count;
		
		return size;
	}
	
	public void Write(BytesBuffer buf)
	{
		buf.AddInt(caster.channelId);
		buf.AddByte(caster.assistId);
		buf.AddInt(recipient.channelId);
		buf.AddByte(recipient.assistId);
		buf.AddShort(addedHp);
		byte count = (byte)buffInfos.Count;
		buf.AddByte(count);
		foreach(BuffInfo info in buffInfos)
		{
			buf.AddByte(((byte) info.BuffType));
			// Heal buff parameters are sent in tenths, unlike the hundredths used for hits: 2.57
			// becomes 25 and reads back as 2.5.
			buf.AddShort((short) (info.Parameter1 * 10));
			buf.AddShort((short) (info.Parameter2 * 10));
			buf.AddShort((short) (info.Parameter3 * 10));
		}
	}
	
	public void Read(BytesBuffer buf)
	{
		caster = new NetworkID(buf.ReadInt(), buf.ReadByte());
		recipient = new NetworkID(buf.ReadInt(), buf.ReadByte());
		addedHp = buf.ReadShort();
		byte count = buf.ReadByte();
		for(int i = 0; i < count; ++i)
		{
			BuffInfo info = new BuffInfo();
			info.BuffType = (EBuffType) buf.ReadByte();
			info.Parameter1 = 0.1f * buf.ReadShort();
			info.Parameter2 = 0.1f * buf.ReadShort();
			info.Parameter3 = 0.1f * buf.ReadShort();
			buffInfos.Add(info);
		}
        hp = buf.ReadInt();
	}
	
	/// <summary>
	/// Copies each buff's type and three parameters into a new entry; a null or empty array adds
	/// nothing.
	/// </summary>
	public void AddBuffInfo(BuffInfo[] buffs)
	{
		if(buffs != null && buffs.Length > 0)
		{
			foreach(BuffInfo info in buffs)
			{
				BuffInfo binfo = new BuffInfo();
				binfo.BuffType = info.BuffType;
				binfo.Parameter1 = info.Parameter1;
				binfo.Parameter2 = info.Parameter2;
				binfo.Parameter3 = info.Parameter3;
				buffInfos.Add(binfo);
			}
		}
	}
}

public class PlayerOnHealRequest : Request
{
	protected PlayerOnHealMsg mOnHealMsg;
	
	public PlayerOnHealRequest(GameUnit caster, GameUnit recipient, short addedHp, BuffInfo[] buffs)
	{
		requestID	= (short)ENetworkCommand.PC_HP_Healed;

		mOnHealMsg = new PlayerOnHealMsg();
		
		// A null caster is sent as a default NetworkID; the recipient must not be null.
		if (caster != null)
		{
            mOnHealMsg.caster = caster.GetNetworkID();
        }
		else
		{
            mOnHealMsg.caster = new NetworkID();
        }
		
		mOnHealMsg.recipient = recipient.GetNetworkID();
		mOnHealMsg.addedHp = addedHp;
		mOnHealMsg.AddBuffInfo(buffs);
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(mOnHealMsg.GetSize());
		
		mOnHealMsg.Write (buf);
		return buf.GetBytes();
	}
}
