/*
 * A stay skill that spawns a 3-second pillar effect on the target at cast time if the target is
 * still in play. It registers no hit detection of its own.
 */
using UnityEngine;

// BO_MMORPG_BoMassiveTree
public class IceSpikeSkill : StaySkill
{
	public IceSpikeSkill():base()
	{
	}
 
	public override void Start(GameUnit gameunit)
	{
		base.Start(gameunit);

		if (mTarget.InPlayingState ())
		{
			VFXManager.GetInstance().CreateObject(StringUtility.Contact("ZB_effect/", "vfx_FireMage_FirePillar"), mTarget.GetTransform(), Vector3.zero, mTarget.GetTransform().forward, 3f, false, false);
		}
	}
}
