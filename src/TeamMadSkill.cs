/// <summary>
/// Adds the rate to each unit's critical probability.
/// </summary>
public class TeamMadSkill : TeamSkill
{
    private float mCritIncreaseRate;

    public TeamMadSkill(Assistant owner, float critIncreaseRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamMadSkill;
        mCritIncreaseRate = critIncreaseRate;
    }

    public override void Active(PassiveSkillManager manager)
    {
        // Adds straight to the probability rather than scaling it, so 0.05 turns a 0.10 crit
        // chance into 0.15.
        manager.ImproveCritProbability += mCritIncreaseRate;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        // Subtracts the same amount, so an Active and Inactive pair leaves the total as it was.
        manager.ImproveCritProbability -= mCritIncreaseRate;
    }
}
