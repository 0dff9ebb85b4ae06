/*
 * Runs the shield bash skill. On the local copy the creature faces the target, an assistant
 * auto-targets, DoAttack runs each frame, and the state finishes past 90 percent of the animation.
 * Every copy, local or not, spawns the effect at 0.03 of the animation.
 */
using UnityEngine;

internal class ShieldBashState : CreatureSkillAttackState
{
    public ShieldBashState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.ShieldBash);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        if (creature.IsLocal())
        {
            LookAtTarget(creature, -1);

            if (creature.GameUnitType == EGameUnitType.ASSISTANT)
            {
                ((Assistant)creature).DoAutoTarget(target,
                                    ESkillType.ShieldBash, false);
            }
            creature.DoAttack(ESkillType.ShieldBash);

            if (creature.CurrentAnimTime > 0.9)
            {
                creature.OnSkillStateFinish(this);
                // Returning skips the effect check on the finishing frame.
                return;
            }
        }


        if (creature.IsAnimTriggered(0.03f))
        {
            GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_ZS_Power_001",
                                                  creature.GetTransform(),
                                                  Vector3.zero,
                                                  creature.GetTransform().forward, 2, true);
            // This sets the attach life on whatever VFXManager holds as CurrentElement right after
            // the call above.
            VFXManager.CurrentElement.mAttachLife = 0.2f;
        }
    }
}
