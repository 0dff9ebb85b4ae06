/*
 * Decodes an item-explored message into a block ID byte, a state ID byte, a short quest ID and a
 * state byte, in that order; ProcessLogic does nothing with them.
 */
using UnityEngine;

public class ItemExploredResponse : Response 
{
	private byte	mBlockID;
	private byte	mStateID;
	private short	mQuestID;
	private byte	mState;

	public ItemExploredResponse () { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
		mBlockID = bb.ReadByte();
		mStateID = bb.ReadByte();
		mQuestID = bb.ReadShort();
		mState = bb.ReadByte();
	}
	
	public override void ProcessLogic()
	{
	}
}
