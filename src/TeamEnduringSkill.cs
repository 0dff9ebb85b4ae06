/// <summary>
/// The team combo meter drains the rate slower; it is one world value, so only the leader
/// carries it.
/// </summary>
public class TeamEnduringSkill : TeamSkill
{
    private float mChainTimeRate;

    public TeamEnduringSkill(Assistant owner, float chainTimeRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamEnduringSkill;
        mChainTimeRate = chainTimeRate;
    }

    public override bool IsEffectToGameunit(GameUnit gameunit)
    {
        return gameunit.GameUnitType == EGameUnitType.PLAYER;
    }

    public override void Active(PassiveSkillManager manager)
    {
        GameWorld.GetInstance().ChainTimeUpPercent = 1f - mChainTimeRate;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        GameWorld.GetInstance().ChainTimeUpPercent = 1f;
    }
}
