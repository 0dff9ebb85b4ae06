/// <summary>
/// Base class for ranged skills that holds the bullet element. Init sets BulletInfo only when the
/// info is a RangeAttackSkillInfo and otherwise leaves it as it was.
/// </summary>
public class RangeAttackSkill : ICharacterSkill
{
	public GunElement BulletInfo;

	public RangeAttackSkill():base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		RangeAttackSkillInfo rangeAttackSkillInfo = info as RangeAttackSkillInfo;
		if (rangeAttackSkillInfo != null) {
			BulletInfo = rangeAttackSkillInfo.BulletInfo;
		}
	}
}
