/*
 * Keeps the heal factor of a healing shield skill, read from HealingShieldSkillInfo and raised for
 * each level above 1.
 */
using UnityEngine;

public class HealingShieldSkill : ICharacterSkill
{
	public float HealReinforce;

	public HealingShieldSkill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);

		HealingShieldSkillInfo paladinAttack2SkillInfo = info as HealingShieldSkillInfo;

		HealReinforce = paladinAttack2SkillInfo.PulseHealReinforce;
	}

	public override void Upgrade (CreatureSkillInfo info, int level)
	{
		base.Upgrade (info, level);

		// For example, at level 3 the HealReinforce parameter is added twice.
		if(--level > 0)
		{
			HealReinforce += info.GetFloatParam("HealReinforce") * level;
		}
	}
}
