/*
 * Plays the heal animation and faces the target unless the creature is healing itself. On the
 * skill's trigger frame the local copy heals the target, and the creature idles once past 0.9 of
 * the animation.
 */
using UnityEngine;

public class CreatureHealState : CreatureState
{
    public CreatureHealState()
        : base()
    {
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(creature.GetHealAttackAnim());
    }
    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        if (target != null)
        {
            if (target != creature)
            {
                LookAtTarget(creature);
            }

            if (creature.IsSkillTriggered(ESkillType.CreatureHeal) && creature.IsLocal())
            {
                NormalAttackSkill skill = creature.GetSkill(ESkillType.CreatureHeal) as NormalAttackSkill;
                // The heal is attack power times the skill's reinforce, for example 100 * 1.2 =
                // 120. A critical roll multiplies it by the passive manager's critical multiplier,
                // or by 1.5 without a manager, giving 180. A passive damage increase rate r then
                // scales the result by 1 + r.
                float finalHeal = creature.AttackPower * skill.AttackReinforce;
                if (Random.value <= creature.CritProbability)
                {
                    if (creature.mPassiveSkillManager != null)
                    {
                        creature.mPassiveSkillManager.ActiveAfterCritical();
                        finalHeal *= creature.mPassiveSkillManager.criticalMultiAttack;
                    }
                    else
                    {
                        finalHeal *= 1.5f;
                    }
                }

                if(creature.mPassiveSkillManager != null)
                {
                    finalHeal *= (1f + creature.mPassiveSkillManager.GetDamageIncreaseRate(ESkillType.CreatureHeal));
                }

                target.OnHeal(creature, finalHeal);
            }
        }
        if (creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }
    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, null);
        // Leaving the heal always finishes the attack and, during a help attack, ends it.
        creature.FinishAttack();

        if (creature.GetActState() == EActState.HELP_ATTACK)
        {
            creature.OnHelpAttackEnd();
        }
    }
}
