/*
 * Plays the repeating middle phase of the claw dance. Start plays the animation, attaches an
 * effect and resets the ClawDance attack. Update runs on the local copy only: it faces the target,
 * lets assistants auto-target, and sends left and right check messages at the skill's configured
 * animation times. End always clears the creature's state but skips the base cleanup when moving
 * to CLAW_DANCE_STATE3, so the skill carries on as one sequence.
 */
using UnityEngine;

public class ClawDanceState2 : CreatureSkillAttackState
{
    public ClawDanceState2()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim((int)ECreatureAnim.CLAW_DANCE2);

        GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_dance01",
                                              creature.GetTransform(),
                                              Vector3.up,
                                              creature.GetTransform().forward, 10, true, true);
        creature.AddVFXObject(vfx);

        creature.ResetAttack(ESkillType.ClawDance);
    }

    public override void Update(Creature creature)
    {
        var skill = creature.GetSkill(ESkillType.ClawDance) as ClawDanceSkill;
        GameUnit target = creature.Target;

        if (creature.IsLocal())
        {
            LookAtTarget(creature, -1);

            if (creature.GameUnitType == EGameUnitType.ASSISTANT)
            {
                ((Assistant)creature).DoAutoTarget(target, ESkillType.ClawDance, false);
            }

            if (creature.IsAnimTriggered(skill.LeftClawAttackTime))
            {
                creature.HandleMessage(EConditionMessage.EDoLeftCheck);
            }

            if (creature.IsAnimTriggered(skill.RightClawAttackTime))
            {
                creature.HandleMessage(EConditionMessage.EDoRightCheck);
            }

            // The threshold is BatchNum plus 0.9, so with BatchNum 3 the state moves on once
            // CurrentTotalAnimTime exceeds 3.9.
            if (creature.CurrentTotalAnimTime > skill.BatchNum + 0.9f)
            {
                creature.SetState(Creature.CLAW_DANCE_STATE3, true, EActState.NONE);
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        creature.ClearState();

        if (NextState != Creature.CLAW_DANCE_STATE3)
        {
            base.End(creature, NextState);
        }
    }
}
