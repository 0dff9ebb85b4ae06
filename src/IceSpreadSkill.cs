/*
 * Holds the bullet, spread count, fragment radius, fragment damage factor and fragment delay of a
 * spreading ice shot, all copied from IceSpreadSkillInfo in Init.
 */
using UnityEngine;

// BO_MMORPG_BoIceSpread
// 寒冬之箭
public class IceSpreadSkill : ICharacterSkill
{
	public GunElement BulletInfo;
	public int SpreadNum;
	public float FragmentRadius;
	public float FragmentReinforce;
	public float FragmentWaitTime;

	public IceSpreadSkill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		IceSpreadSkillInfo iceSpreadSkillInfo = info as IceSpreadSkillInfo;
		if (iceSpreadSkillInfo != null) {
			BulletInfo = iceSpreadSkillInfo.BulletInfo;
		}
		// The spread count is read from the info's AttackNum field.
		SpreadNum = iceSpreadSkillInfo.AttackNum;
		FragmentRadius = iceSpreadSkillInfo.FragmentRadius;
		FragmentReinforce = iceSpreadSkillInfo.FragmentReinforce;
		FragmentWaitTime = iceSpreadSkillInfo.FragmentWaitTime;
	}
}
