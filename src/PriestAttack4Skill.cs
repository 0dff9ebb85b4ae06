// BO_MMORPG_GogreMaleHealSkill_plant
public class PriestAttack4Skill : ICharacterSkill
{
	/// <summary>
	/// Heal factor, pulse speed, range and trigger time are all copied from PriestAttack4SkillInfo
	/// in Init.
	/// </summary>
	public float HealReinforce;
	public float PulseSpeed;
	public float PulseMaxRange;

	public float HealTriggerTime;

	public PriestAttack4Skill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		PriestAttack4SkillInfo healingPulseSkillInfo = info as PriestAttack4SkillInfo;

		HealReinforce = healingPulseSkillInfo.HealReinforce;
		PulseSpeed = healingPulseSkillInfo.PulseSpeed;
		// The maximum range is taken from the info's collision radius.
		PulseMaxRange = healingPulseSkillInfo.CollisionRadius;

		HealTriggerTime = healingPulseSkillInfo.HealTriggerTime;
	}
}
