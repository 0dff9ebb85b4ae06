/// <summary>
/// Runs the piercing strike skill for one animation play: the creature faces its target and calls
/// DoAttack every frame, then finishes past 90 percent of the animation.
/// </summary>
public class PiercingStrikeState : CreatureSkillAttackState
{
    public PiercingStrikeState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.PiercingStrike);
    }

    public override void Update(Creature creature)
    {
        LookAtTarget(creature, -1);
        creature.DoAttack(ESkillType.PiercingStrike);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
