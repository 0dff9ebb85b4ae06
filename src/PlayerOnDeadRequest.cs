/*
 * Reports a unit's death as PC_PlayerOnDead in six bytes: user id, assistant id and a catch flag.
 */
using UnityEngine;

public class PlayerOnDeadRequest : Request
{
	private NetworkID networkId = new NetworkID();
	private bool isCatchFlag = false;
	
	public PlayerOnDeadRequest(GameUnit unit, bool catchFlag)
	{
		requestID	= (short)ENetworkCommand.PC_PlayerOnDead;
		
		// The id is assembled from the unit's user and assistant ids rather than taken from
		// GetNetworkID.
		networkId.channelId = unit.GetUserID();
		networkId.assistId = unit.GetAssistantID();
		isCatchFlag = catchFlag;
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(6);
		int channelId = Lobby.GetInstance().GetChannelID();
		buf.AddInt(networkId.channelId);
		buf.AddByte(networkId.assistId);
		buf.AddBool(isCatchFlag);
		return buf.GetBytes();
	}
}
