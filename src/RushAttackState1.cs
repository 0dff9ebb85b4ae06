/// <summary>
/// Wind-up phase of the rush attack: it plays its animation and keeps turning toward the target at
/// AutoTargetSpeed, without moving or attacking.
/// </summary>
public class RushAttackState1 : CreatureState
{
    public RushAttackState1()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A16_skill7);
    }

    public override void Update(Creature creature)
    {
        if (creature.Target != null)
        {
            RushSkill skill = creature.GetSkill(ESkillType.RushAttack) as RushSkill;
            creature.TurnTo(creature.Target.GetPosition(), skill.AutoTargetSpeed, 1);
        }
    }
}
