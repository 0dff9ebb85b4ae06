/*
 * Identifies a networked entity by a channel id plus a one-byte assist slot, and writes or reads
 * it as a 4-byte int followed by one byte, which is the 5 bytes GetSize returns.
 */
using UnityEngine;

public class NetworkID {
	public int channelId;
	public byte assistId;
	
	public static byte PLAYER_ASSISTID = 0;
	public static byte ASSISTANT_ASSISTID_1 = 1;
	public static byte ASSISTANT_ASSISTID_2 = 2;
	public static byte BOMB_ASSISTID = 10;
	
	public NetworkID(int channelId, byte assitId)
	{
		this.channelId = channelId;
		this.assistId = assitId;
	}
	
	public NetworkID()
	{
		// The defaults -1 and 255 fall outside the static assist values.
		this.channelId = -1;
		this.assistId = 255;
	}
	
	public int GetSize()
	{
		return 5;
	}
	
	public void Write(BytesBuffer bb)
	{
		bb.AddInt(this.channelId);
	    bb.AddByte(this.assistId);
		
	}

	public void Read(BytesBuffer bb)
	{
		this.channelId = bb.ReadInt();
	    this.assistId = bb.ReadByte();
	}
}
