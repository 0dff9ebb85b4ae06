/*
 * Applies a pickup. The payload gives the picker's ID, the picked item's UID and the picker's new
 * round count. That count is set on the local player or the matching remote player, and each is
 * notified of the pick.
 */
using UnityEngine;

public class PickVenusResponse : Response 
{
	protected int playerId;
    protected int uid;
    protected int roundVenusNum;
    public PickVenusResponse() { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
        playerId = bb.ReadInt();
        uid = bb.ReadInt();
        roundVenusNum = bb.ReadInt();
	}
	public override void ProcessLogic()
	{
		LocalPlayer localPlayer = LocalPlayer.GetInstance();
        if (localPlayer.GetUserID() == playerId)
        {
            localPlayer.RoundVenusNum = roundVenusNum;
            localPlayer.OnPickVenus(1);
		}
		else
		{
            RemotePlayer remotePlayer = GameWorld.GetInstance().GetRemotePlayerByUserID(playerId);
			if( remotePlayer != null )
			{
                remotePlayer.RoundVenusNum = roundVenusNum;
                remotePlayer.OnPickVenus(1);
			}
		}

		// The loot manager is told of the pickup by UID even when the picker cannot be found.
		LootManager.GetInstance().Pickup(uid);
	}
}
