/*
 * Handles a bomb pickup. It looks up the bomb by its position byte and clears it from its slot if
 * it is valid. When the picker's channel is the local one, it gives the local player that bomb's
 * damage type.
 */
using UnityEngine;

public class PickUpBombResponse : Response 
{
    protected byte bombPos;
    protected int channelId;
	public PickUpBombResponse () { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
        bombPos = bb.ReadByte();
        channelId = bb.ReadInt();
	}
	public override void ProcessLogic()
	{       
        int localChannelId = Lobby.GetInstance().GetChannelID();
        Bomb b = BombSlotManager.sInstance.GetBombById(bombPos);
        if (b.IsValid())
        {
            BombSlotManager.sInstance.CleanBomb(b);
        }
        if (channelId == localChannelId)
        {            
            LocalPlayer.GetInstance().SetBomb(b.mDamageType);
        }
        else
        {
            
        }
	}
}
