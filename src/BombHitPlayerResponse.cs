/*
 * Replays a bomb hit on the victim unit using the hit message parsed by PlayerHitPlayerResponse:
 * it fills damage properties from that message and passes them, with the server's hp and next
 * state, to the victim's ReplicateOnHit.
 */
using UnityEngine;

public class BombHitPlayerResponse : PlayerHitPlayerResponse
{
	public BombHitPlayerResponse()
	{
	}
	
	public override void ProcessLogic()
	{
		Player player = LocalPlayer.GetInstance();
		if (player == null)
			return;
		
		GameWorld gameWorld = GameWorld.GetInstance();
		GameUnit hitter = gameWorld.GetUnit(mHitMsg.hitter);
        GameUnit victim = gameWorld.GetUnit(mHitMsg.victim);
        Lobby lobby = Lobby.GetInstance();
        int localId = lobby.GetChannelID();
		
		if (victim != null)
		{
            // Every property the hit uses is assigned here, with hit point and force set to zero,
            // so the bomb hit applies no directional push through these properties.
            DamageProperty dp = DamageProperty.ShareProperty();
            dp.skillType = (ESkillType)mHitMsg.skillType;
            dp.debuffs = mHitMsg.buffInfos.ToArray();
            dp.damage = mHitMsg.damage;
            dp.IsCritical = mHitMsg.isCritical;
            dp.hitpoint = Vector3.zero;
            dp.hitForce = Vector3.zero;

            Vector3 forceMass = Vector3.zero;
            if (mHitMsg.hasMoved)
                forceMass = mHitMsg.hitForce - victim.GetPosition();


            if (victim.GetUserID() == localId)
                victim.ReplicateOnHit(hitter, dp, mHitMsg.hp, mHitMsg.nextStateId, true);
            else
                victim.ReplicateOnHit(hitter, dp, mHitMsg.hp, mHitMsg.nextStateId, true);
		}
	}
}
