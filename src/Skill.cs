/// <summary>
/// Abstract base that stores a skill's type, which defaults to creature melee attack. It classifies
/// the type with fixed lists: range skills, the two healing skills and the plain creature heal.
/// </summary>
public abstract class Skill 
{
    public ESkillType SkillType = ESkillType.CreatureMeleeAttack;

    protected Skill()
    {
    }

    public bool IsRangeSkill()
    {
        // Any type not named here counts as melee. The list also includes heal and shield types
        // such as HealingPulse and FireShield.
        return SkillType == ESkillType.WhirlWindBlade ||
                SkillType == ESkillType.SwordBlast ||
                SkillType == ESkillType.BloodySlash ||
                SkillType == ESkillType.CreatureRangeAttack ||
				SkillType == ESkillType.CreatureRangeAttack1 ||
				SkillType == ESkillType.CreatureRangeAttack2 ||
				SkillType == ESkillType.CreatureRangeAttack3 ||
				SkillType == ESkillType.BossRangeAttack ||
                SkillType == ESkillType.CreatureHeal ||
                SkillType == ESkillType.PenetratingShot ||
                SkillType == ESkillType.BreakingShot ||
                SkillType == ESkillType.CurvedArrow ||
                SkillType == ESkillType.RainOfArrows ||
                SkillType == ESkillType.RapidShoot ||
                SkillType == ESkillType.RapidCannon ||
                SkillType == ESkillType.ClusterGrenade ||
                SkillType == ESkillType.ShootingStar ||
                SkillType == ESkillType.MegaStar ||
                SkillType == ESkillType.DeadlyVenom ||
                SkillType == ESkillType.FirePillar ||
                SkillType == ESkillType.FireShield ||
                SkillType == ESkillType.IceSpike ||
                SkillType == ESkillType.IceSpread ||
                SkillType == ESkillType.HealingPulse ||
                SkillType == ESkillType.HealingShield ||
                SkillType == ESkillType.DeathImpact ||
                SkillType == ESkillType.DevilCurse ||
                SkillType == ESkillType.RushAttack ||
                SkillType == ESkillType.ThrowStoneAttack ||
                SkillType == ESkillType.FlameAttack ||
                SkillType == ESkillType.LightingRay ||
				SkillType == ESkillType.Spike ||
				SkillType == ESkillType.Cyclone ||
				SkillType == ESkillType.ThunderSummon ||
				SkillType == ESkillType.SpinAttack ||
				SkillType == ESkillType.ThrowAttack;

    }

    public bool IsHealSkill()
    {
        // Both of these types are also counted by IsRangeSkill.
        return SkillType == ESkillType.HealingPulse || SkillType == ESkillType.HealingShield;
    }

    public bool IsNormalHeal()
    {
        // CreatureHeal is counted as a range skill but is not counted by IsHealSkill.
        return SkillType == ESkillType.CreatureHeal;
    }
}
