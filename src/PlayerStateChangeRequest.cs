/*
 * Sends a player state id followed by the network time, five bytes, under PC_PlayerStateChange.
 */
using UnityEngine;

public class PlayerStateChangeRequest : Request
{
	protected byte stateId;
    protected int time;
	public PlayerStateChangeRequest(byte stateId)
	{
		requestID	= (short)ENetworkCommand.PC_PlayerStateChange;
		
		this.stateId = stateId;
        // The time is captured when the request is built, not when it is sent.
        time = TimeManager.GetInstance().NetworkTime;
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(1 + 4);
		buf.AddByte(stateId);
        buf.AddInt(time);
		return buf.GetBytes();
	}
	
}
