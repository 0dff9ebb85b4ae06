/// <summary>
/// C05,吹笛子,痛苦笛子
/// </summary>
public class PiercingPainState : CreatureSkillAttackState
{
    public PiercingPainState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.PiercingPain);
    }

    /// <summary>
    /// Faces the target and calls DoAttack every frame, then finishes through OnSkillStateFinish
    /// once the animation passes 90 percent.
    /// </summary>
    public override void Update(Creature creature)
    {
        LookAtTarget(creature, -1);
        creature.DoAttack(ESkillType.PiercingPain);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
