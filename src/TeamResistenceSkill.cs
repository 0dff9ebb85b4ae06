/// <summary>
/// Debuffs on each unit last the rate of their time (Buff.Start reads DebuffTimeRate).
/// </summary>
public class TeamResistenceSkill : TeamSkill
{
    private float mTimeRate;

    public TeamResistenceSkill(Assistant owner, float timeRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamResistenceSkill;
        mTimeRate = timeRate;
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        manager.DebuffTimeRate = mTimeRate;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.DebuffTimeRate = 1f;
    }
}
