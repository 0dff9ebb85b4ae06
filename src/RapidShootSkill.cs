/*
 * Holds the animation loop count of a rapid shot. Init uses a direct cast, so the info must be a
 * RapidShootSkillInfo.
 */
using UnityEngine;

// BO_MMORPG_BoRapidShoot
// 快速射击
public class RapidShootSkill : ICharacterSkill
{
	public int AnimationLoopTimes;

	public RapidShootSkill(): base()
	{

	}

	public override void Init (CreatureSkillInfo info)
	{
		base.Init (info);
		RapidShootSkillInfo rapidShootSkillInfo = (RapidShootSkillInfo)info;

		AnimationLoopTimes = rapidShootSkillInfo.AnimationLoopTimes;
	}
}
