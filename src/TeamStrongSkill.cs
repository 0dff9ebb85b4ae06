/// <summary>
/// Raises each unit's max HP by the rate of its own origin max HP.
/// </summary>
public class TeamStrongSkill : TeamSkill
{
    private float mRate;
    private int mIncreasedHp;

    public TeamStrongSkill(Assistant owner, float maxHpRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamStrongSkill;
        mRate = maxHpRate;
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        mIncreasedHp = (int)(manager.GetOwner().GetOriginMaxHp() * mRate);
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.IncreaseMaxHp(mIncreasedHp);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseMaxHp(-mIncreasedHp);
    }
}
