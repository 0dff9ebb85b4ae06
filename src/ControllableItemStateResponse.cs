/*
 * Parses a controllable item's state change: type, id and state as bytes, then a position as three
 * shorts, nine bytes in all; ProcessLogic does nothing with it.
 */
using UnityEngine;

class ControllableItemStateResponse : Response
{
    protected EControllableType mType;
    protected byte mId;
    protected ControllableStateConst mStateId;
    protected short mPositionX;
    protected short mPositionY;
    protected short mPositionZ;
	
	public ControllableItemStateResponse()
	{
		
	}
	
	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		
		mType = (EControllableType)bb.ReadByte();			
		mId = bb.ReadByte();
		mStateId = (ControllableStateConst)bb.ReadByte();
		// The position is kept as raw shorts; no scaling is applied here.
		mPositionX = bb.ReadShort();			
		mPositionY = bb.ReadShort();
		mPositionZ = bb.ReadShort();
	}
	
	public override void ProcessLogic()
	{
	}
}
