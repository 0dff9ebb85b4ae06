/*
 * Closes the claw dance with a final strike. Start plays the last animation, spawns a one-off
 * effect and resets the separate ClawDance3 attack. Update attacks and faces the target every
 * frame, then reports completion past 90 percent of the animation.
 */
using UnityEngine;

public class ClawDanceState3 : CreatureSkillAttackState
{
    public ClawDanceState3()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);

        creature.PlayAnim((int)ECreatureAnim.CLAW_DANCE3);

        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_dance02",
                                              creature.GetTransform(),
                                              Vector3.up,
                                              creature.GetTransform().forward, 1, true);

        creature.ResetAttack(ESkillType.ClawDance3);
    }

    public override void Update(Creature creature)
    {
        creature.DoAttack(ESkillType.ClawDance3);

        LookAtTarget(creature, -1);

        if (creature.CurrentAnimTime > 0.9f)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
