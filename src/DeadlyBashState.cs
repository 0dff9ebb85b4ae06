/*
 * Runs the deadly bash skill for one animation play. Each frame the creature faces the target, an
 * assistant auto-targets, and DoAttack is called. The state finishes through OnSkillStateFinish
 * past 90 percent of the animation.
 */
using UnityEngine;

internal class DeadlyBashState : CreatureSkillAttackState
{
    public DeadlyBashState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.DeadlyBash);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        LookAtTarget(creature, -1);

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            ((Assistant)creature).DoAutoTarget(target, ESkillType.DeadlyBash, false);
        }

        creature.DoAttack(ESkillType.DeadlyBash);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
            // Returning here skips the effect check below on the finishing frame.
            return;
        }

        // The effect spawns when the animation reaches the 0.03 mark, and the returned object is
        // not kept.
        if (creature.IsAnimTriggered(0.03f))
        {
            GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_ZS_Power_001",
                                                  creature.GetTransform(),
                                                  Vector3.zero,
                                                  creature.GetTransform().forward, 2);
        }
    }
}
