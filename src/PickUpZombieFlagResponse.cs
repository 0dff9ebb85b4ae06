/*
 * Carries no payload; processing it hides the zombie flag through the bomb slot manager when one
 * exists.
 */
using UnityEngine;

public class PickUpZombieFlagResponse : Response 
{
	public PickUpZombieFlagResponse () { }
	
	public override void ReadData( byte[] data )
	{
		
	}
	public override void ProcessLogic()
	{
         if (BombSlotManager.sInstance != null)
        {
            BombSlotManager.sInstance.HideZombieFlag();
        }
	}
}
