/*
 * Holds one player-versus-player hit and converts it to and from bytes through BytesBuffer. Write
 * and Read walk the fields in the same order, so a change to one needs the same change in the
 * other. GetSize supplies the buffer capacity, which grows by seven bytes for each buff entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerHitPlayerMsg
{
	public NetworkID hitter;
	public NetworkID victim;
	public short damage;
	public bool hasMoved = false;
	public Vector3 hitForce;
	public bool isCritical = false;
	public List<BuffInfo> buffInfos = new List<BuffInfo>();
	public byte nextStateId;
	public byte skillType;
	public int hp;
	
	public int GetSize()
	{
		int size = 4 + 1 + 4 + 1 + 2 + 4 + 1 + 2 * 3 + 1;
		size += buffInfos.Count * 7;
		size += 1 + 1 + 1;
		return size;
	}
	
	public void Write(BytesBuffer buf)
	{
		buf.AddInt(hitter.channelId);
		buf.AddByte(hitter.assistId);
		buf.AddInt(victim.channelId);
		buf.AddByte(victim.assistId);
		buf.AddShort(damage);
		buf.AddInt(hp);
		buf.AddBool(hasMoved);
		// Force goes out as tenths in a short, truncated toward zero: 1.27 becomes 12 and reads
		// back as 1.2.
		buf.AddShort((short)(10 * hitForce.x));
		buf.AddShort((short)(10 * hitForce.y));
		buf.AddShort((short)(10 * hitForce.z));
		buf.AddBool(isCritical);
		byte count = (byte)buffInfos.Count;
		buf.AddByte(count);
		foreach(BuffInfo info in buffInfos)
		{
			buf.AddByte((byte) info.BuffType);
			// Buff parameters keep two decimals: 0.456 becomes 45 and reads back as 0.45.
			buf.AddShort((short) (100 * info.Parameter1));
			buf.AddShort((short) (100 * info.Parameter2));
			buf.AddShort((short) (100 * info.Parameter3));
		}
		buf.AddByte(skillType);	
		buf.AddByte(nextStateId);
	}
	
	public void Read(BytesBuffer buf)
	{
		hitter = new NetworkID(buf.ReadInt(), buf.ReadByte());
		victim = new NetworkID(buf.ReadInt(), buf.ReadByte());
		damage = buf.ReadShort();
		hp = buf.ReadInt();
		hasMoved = buf.ReadBool();
		
		// C# evaluates the three ReadShort calls left to right, so they fill x, y and z in the
		// order Write used.
		hitForce = new Vector3(0.1f * buf.ReadShort(), 0.1f * buf.ReadShort(), 0.1f * buf.ReadShort());
	
		isCritical = buf.ReadBool();
		byte count = buf.ReadByte();
		for(int i = 0; i < count; ++i)
		{
			BuffInfo info = new BuffInfo();
			info.BuffType = (EBuffType) buf.ReadByte();
			info.Parameter1 = 0.01f * buf.ReadShort();
			info.Parameter2 = 0.01f * buf.ReadShort();
			info.Parameter3 = 0.01f * buf.ReadShort();
			// Entries are appended, so reading into a message whose list already holds buffs keeps
			// those as well.
			buffInfos.Add(info);
		}
		skillType = buf.ReadByte();
        nextStateId = buf.ReadByte();
	}	
}
