/// <summary>
/// Picked-up money is worth the rate more; it is one world value, so only the leader carries it.
/// </summary>
public class TeamGoldFinderSkill : TeamSkill
{
    private float mRate;

    public TeamGoldFinderSkill(Assistant owner, float rate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamGoldFinderSkill;
        mRate = rate;
    }

    public override bool IsEffectToGameunit(GameUnit gameunit)
    {
        return gameunit.GameUnitType == EGameUnitType.PLAYER;
    }

    public override void Active(PassiveSkillManager manager)
    {
        GameWorld.GetInstance().MoneyIncreasePercent = 1f + mRate;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        GameWorld.GetInstance().MoneyIncreasePercent = 1f;
    }
}
