/// <summary>
/// Ranged assistants of the squad get the rate of their base attack power added.
/// </summary>
public class TeamEagleEyesSkill : TeamSkill
{
    private float mRate;
    private float mIncreasedAttack;

    public TeamEagleEyesSkill(Assistant owner, float attackRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamEagleEyesSkill;
        mRate = attackRate;
    }

    public override bool IsEffectToGameunit(GameUnit gameunit)
    {
        Creature creature = gameunit as Creature;
        // A unit that is not a Creature gets no bonus.
        return creature != null && creature.IsRanger();
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        // The amount is fixed here, so Inactive takes back exactly what Active added: base attack
        // 40 at rate 0.25 gives 10.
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
