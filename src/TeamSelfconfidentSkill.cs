/// <summary>
/// While a unit's HP is above the condition percentage it gets the rate of its base attack power
/// added.
/// </summary>
public class TeamSelfconfidentSkill : TeamUnyieldingSkill
{
    public TeamSelfconfidentSkill(Assistant owner, float hpAboveCondition, float attackPowerRate)
        : base(owner, hpAboveCondition, attackPowerRate)
    {
        SkillType = ESkillType.TeamSelfconfidentSkill;
    }

    protected override bool IsConditionMet(GameUnit unit)
    {
        return unit.HpPercent > mHpCondition;
    }
}
