/*
 * Drives a creature through the shocking hit skill. Start plays its animation, starts the push
 * skill and attaches a short-lived effect. Update lets only the local creature aim and attack,
 * while every creature finishes once the animation time passes 0.8.
 */
using UnityEngine;

public class ShockingHitState : CreatureSkillAttackState
{
    public ShockingHitState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(Creature.EAnimationType.SHOCKING_HIT_TYPE);

        creature.ResetAttack(ESkillType.ShockingHit);

        // The cast yields null if the push skill is of another type, and skill.Start then throws.
        ShockingHitPushSkill skill = creature.GetSkill(ESkillType.ShockingHitPush) as ShockingHitPushSkill;
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_shockinghit", creature.GetTransform(), Vector3.up, creature.GetTransform().forward);
        VFXManager.CurrentElement.mAttachLife = 0.2f;
        skill.Start(creature);
    }

    public override void Update(Creature creature)
    {
        if (creature.IsLocal())
        {
            LookAtTarget(creature);

            creature.DoAttack(ESkillType.ShockingHit);
        }

        if (creature.CurrentAnimTime > 0.8f)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
