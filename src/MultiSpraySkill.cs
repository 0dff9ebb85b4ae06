/*
 * A ranged attack that holds a rotation for each bullet and a bullet element, both read from
 * MultiSpraySkillInfo.
 */
using UnityEngine;

// BO_MMORPG_BoMotoGunFire
// 魔能连射炮
public class MultiSpraySkill : RangeAttackSkill
{
	public float[] BulletsRotation;

	public MultiSpraySkill():base()
	{
	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
        BulletsRotation = ((MultiSpraySkillInfo)info).BulletsDirection;
        // Sets the bullet element from the MultiSpraySkillInfo cast.
        this.BulletInfo = ((MultiSpraySkillInfo)info).BulletInfo;
    }
}
