/*
 * Sends a unit's NetworkID, written by the id itself, followed by a one-byte flag marking a
 * combo's start or stop.
 */
using UnityEngine;

public class PlayerTriggerComboRequest : Request
{
	private NetworkID networkID;
	bool mStart = false;

	public PlayerTriggerComboRequest(GameUnit unit, bool start)
	{
		requestID	= (short)ENetworkCommand.PC_TriggerCombo;
		
		networkID = unit.GetNetworkID();
		
		mStart = start;
	}

	public override byte[] GetBody()
	{
        BytesBuffer buf = new BytesBuffer(networkID.GetSize() + 1);
		networkID.Write(buf);
		buf.AddBool(mStart);
		return buf.GetBytes();
	}	
}
