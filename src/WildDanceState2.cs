/*
 * Runs the middle phase of the wild dance skill. Each frame the creature turns toward its target,
 * auto-targets, and fires left and right claw checks at the skill's claw timings, then hands over
 * to WildDanceState3.
 */
using UnityEngine;

public class WildDanceState2 : CreatureSkillAttackState
{
    public WildDanceState2()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);

        creature.PlayAnim(Creature.EAnimationType.WILD_DANCE_2_TYPE);
        creature.ResetAttack(ESkillType.WildDance);
    }

    public override void Update(Creature creature)
    {
        ClawDanceSkill skil = creature.GetSkill(ESkillType.WildDance) as ClawDanceSkill;
        GameUnit target = creature.Target;

        LookAtTarget(creature, 60);

        creature.DoAutoTarget(creature.Target, ESkillType.WildDance);

        if (creature.IsAnimTriggered(skil.LeftClawAttackTime))
        {
            creature.HandleMessage(EConditionMessage.EDoLeftCheck);
        }
        if (creature.IsAnimTriggered(skil.RightClawAttackTime))
        {
            creature.HandleMessage(EConditionMessage.EDoRightCheck);
        }

        // The hand-over waits for the total animation time to pass BatchNum plus 0.9. Example:
        // BatchNum 3 switches after 3.9.
        if (creature.CurrentTotalAnimTime > (skil.BatchNum + 0.9f))
        {
            creature.SetState(Creature.WILD_DANCE_STATE3);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        // The base End runs only when leaving for a state other than phase three, so the hand-over
        // between phases bypasses it.
        if (NextState != Creature.WILD_DANCE_STATE3)
        {
            base.End(creature, NextState);
        }
        else
        {
        }
    }
}
