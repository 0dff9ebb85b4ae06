/*
 * Opening phase of the whirlwind blade. Start plays the animation, attaches an effect and resets
 * the attack. Update faces the target, calls DoAutoTarget for every creature type even when Target
 * is null, and attacks every frame, then finishes past 90 percent of the animation. End runs
 * ClearState after the base cleanup.
 */
using UnityEngine;

public class WhirlWindBladeState : CreatureSkillAttackState
{
    public WhirlWindBladeState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A12_skill3);

        var vfx_zomsolider_whirlwind =
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zomsolider_whirlwind",
                                                  creature.GetTransform(),
                                                  Vector3.up,
                                                  creature.GetTransform().forward, 5, true);
        creature.AddVFXObject(vfx_zomsolider_whirlwind);
        creature.ResetAttack(ESkillType.WhirlWindBlade);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        LookAtTarget(creature, -1);

        creature.DoAutoTarget(target, ESkillType.WhirlWindBlade, false);

        creature.DoAttack(ESkillType.WhirlWindBlade);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
            return;
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.ClearState();
    }
}
