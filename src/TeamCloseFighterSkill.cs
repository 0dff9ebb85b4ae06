/// <summary>
/// Melee fighters of the squad (the leader and warrior assistants) get the rate of their base
/// attack power added.
/// </summary>
public class TeamCloseFighterSkill : TeamSkill
{
    private float mRate;
    private float mIncreasedAttack;

    public TeamCloseFighterSkill(Assistant owner, float attackRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamClosefighterSkill;
        mRate = attackRate;
    }

    public override bool IsEffectToGameunit(GameUnit gameunit)
    {
        Creature creature = gameunit as Creature;
        return creature == null || creature.IsWarrior();
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        mIncreasedAttack = manager.GetOwner().BaseAttackPower * mRate;
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.IncreaseAttackPower(mIncreasedAttack);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseAttackPower(-mIncreasedAttack);
    }
}
