/*
 * A ranged shot that keeps a repeat count and a delay before the next attack, both from its info.
 * The repeat count grows with level.
 */
using UnityEngine;

// BO_MMORPG_BoPenetratingShot
// 穿透射击
public class PenetratingShotSkill : RangeAttackSkill
{
	public int Times;
	public float TimeStartNextAttack;

	public int CurrentTime;

	public PenetratingShotSkill():base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);

		ArcherPenetratingShotSkillInfo archerPenetratingShotSkillInfo = info as ArcherPenetratingShotSkillInfo;
		Times = archerPenetratingShotSkillInfo.Times;
		TimeStartNextAttack = archerPenetratingShotSkillInfo.TimeStartNextAttack;
	}

	public override void Upgrade (CreatureSkillInfo info, int level)
	{
		base.Upgrade (info, level);

		// Level 1 keeps the base count. For example, level 3 with a Times parameter of 1 adds two
		// shots.
		if(--level > 0)
		{
			Times += Mathf.RoundToInt(info.GetFloatParam("Times") * level);
		}
	}
}
