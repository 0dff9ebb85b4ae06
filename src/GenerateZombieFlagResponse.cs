/*
 * Reads a slot index byte and asks the bomb slot manager, when one exists, to create a zombie flag
 * in that slot.
 */
using UnityEngine;

public class GenerateZombieFlagResponse : Response 
{
   public byte slotIndex;
	public GenerateZombieFlagResponse () { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
        slotIndex = bb.ReadByte();
	}
	public override void ProcessLogic()
	{
         if (BombSlotManager.sInstance != null)
        {
            BombSlotManager.sInstance.MakeZombieFlag(slotIndex);
        }
	}
}
