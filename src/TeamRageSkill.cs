/// <summary>
/// Critical hits of each unit get the rate added to their multiplier.
/// </summary>
public class TeamRageSkill : TeamSkill
{
    private float mCriticalPowerUp;

    public TeamRageSkill(Assistant owner, float criticalPowerUp)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamRageSkill;
        mCriticalPowerUp = criticalPowerUp;
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.criticalMultiAttack += mCriticalPowerUp;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.criticalMultiAttack -= mCriticalPowerUp;
    }
}
