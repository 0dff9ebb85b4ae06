/// <summary>
/// Takes the rate off each unit's skill cooldown ratio.
/// </summary>
public class TeamMasterSkill : TeamSkill
{
    /// <summary>
    /// Set once in the constructor and never changed, so Inactive takes back exactly what Active
    /// applied.
    /// </summary>
    private float mCoolDownRate;

    public TeamMasterSkill(Assistant owner, float coolDownRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamMasterSkill;
        mCoolDownRate = coolDownRate;
    }

    public override void Active(PassiveSkillManager manager)
    {
        // A rate of 0.2 takes 0.2 off the ratio, and Inactive's +0.2 restores it, so each Active
        // must be matched by exactly one Inactive.
        manager.IncreaseColdDownRatio(-mCoolDownRate);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseColdDownRatio(mCoolDownRate);
    }
}
