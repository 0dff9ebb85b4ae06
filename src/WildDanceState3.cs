/*
 * Final wild dance phase: the creature attacks and faces its target every frame, whether local or
 * not, and finishes the skill once the animation time passes 0.9.
 */
using UnityEngine;

public class WildDanceState3 : CreatureSkillAttackState
{
    public WildDanceState3()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);

        creature.PlayAnim(Creature.EAnimationType.WILD_DANCE_3_TYPE);
        creature.ResetAttack(ESkillType.WildDance3);
    }

    public override void Update(Creature creature)
    {
        creature.DoAttack(ESkillType.WildDance3);
        LookAtTarget(creature);

        if (creature.CurrentAnimTime > 0.9f)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
