/*
 * Holds settings for a healing pulse: a heal factor, the pulse speed and a maximum range taken
 * from the skill info. A pulse count and the heal factor grow per level. The hit direction points
 * away from the owner's current target.
 */
using UnityEngine;

// BO_MMORPG_EpDltgHealSkill
// 圣疗波
public class HealingPulseSkill : ICharacterSkill
{
	public float HealReinforce;
	public float PulseSpeed;
	public float PulseMaxRange;

	public int Times;
	public int CurrentTime;

	public HealingPulseSkill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		HealingPulseSkillInfo healingPulseSkillInfo = info as HealingPulseSkillInfo;

		HealReinforce = healingPulseSkillInfo.PulseHealReinforce;
		PulseSpeed = healingPulseSkillInfo.PulseSpeed;
		// The maximum range reuses the skill's collision radius rather than a separate setting.
		PulseMaxRange = info.CollisionRadius;

		Times = 1;

		this.PushDirection = EPushDirection.TowardSkill;
	}

	public override void Upgrade (CreatureSkillInfo info, int level)
	{
		base.Upgrade (info, level);

		// Level 1 keeps the base values. For example, at level 3 with a Times parameter of 1, two
		// pulses are added and the HealReinforce parameter is added twice.
		if(--level > 0)
		{
			Times += Mathf.RoundToInt(info.GetFloatParam("Times") * level);
			HealReinforce += info.GetFloatParam("HealReinforce") * level;
		}
	}

	public override Vector3 GetHitDirection(GameUnit target)
	{
		if (mOwner.Target != null)
		{
			// Returns the vector from the owner's target to the hit unit, not normalized. It is
			// zero when the owner has no target.
			return target.GetPosition() - mOwner.Target.GetPosition();
		}
		return Vector3.zero;
	}

}
