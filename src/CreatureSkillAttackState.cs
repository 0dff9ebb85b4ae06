/*
 * Marks a skill attack for the shared attack cleanup and keeps assistants unhittable while it
 * runs. On End it settles the act state: a chain stops, a help attack ends and clears its skill
 * flag, or a plain skill attack returns to NORMAL with the combo color off.
 */
using UnityEngine;

public class CreatureSkillAttackState : CreatureState
{
    public CreatureSkillAttackState()
        :base()
    {
        IsAttackState = true;
    }
    public override void Start(Creature creature)
    {
        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            creature.isCanBeHit = false;
        }

    }
    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        if (creature.GetActState() == EActState.CHAIN)
        {
            creature.OnChainStop();
        }
        else if (creature.IsHelpAttackState())
        {
            creature.OnHelpAttackEnd();
            creature.mIsHelpAttackSkill = false;
        }
        else if (creature.GetActState() == EActState.SKILL_ATTACK_POSITION
            || creature.GetActState() == EActState.SKILL_ATTACK)
        {
            creature.SetActState(EActState.NORMAL);
            creature.SetComboColor(false);
        }

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            creature.isCanBeHit = true;
        }
    }
}
