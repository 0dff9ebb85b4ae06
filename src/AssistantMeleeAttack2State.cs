/*
 * Second melee hit of an assistant combo, using ATTACK2 and the CreatureMeleeAttack2 skill.
 */
using UnityEngine;

public class AssistantMeleeAttack2State : CreatureState
{
    public AssistantMeleeAttack2State()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.ATTACK2);
        creature.OnMeleeAttack2();
        creature.ResetAttack(ESkillType.CreatureMeleeAttack2);
        Assistant assistant = (Assistant)creature;
        assistant.UpdateHelpAttackTarget();
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = (Assistant)creature;
        if(creature.IsLocal()) 
        {
            // The local side applies the attack and checks whether the combo continues; remote
            // copies only run the combo-end check.
            creature.DoAttack(ESkillType.CreatureMeleeAttack2);
            
            GameUnit target = creature.Target;
            UpdateComboContinue(assistant, ESkillType.CreatureMeleeAttack2);
        }
        UpdateComboEnd(assistant);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, null);
        // The help attack ends on any exit except a move into the next help-attack state.
        if (creature.IsHelpAttackState() && NextState != ((Assistant)creature).GetNextHelpAttackState(this))
        {
            creature.OnHelpAttackEnd();
        }
    }
}
