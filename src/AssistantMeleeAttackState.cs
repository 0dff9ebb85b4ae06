/*
 * Runs an assistant's combo melee hit. The attack is reset, fired and aimed on entry. The local
 * copy then drives the attack and may chain into the next help-attack state, and every copy checks
 * whether to leave the combo.
 */
using UnityEngine;

public class AssistantMeleeAttackState : CreatureState
{
    public AssistantMeleeAttackState()
        : base()
    {
        IsAttackState = true;
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.ATTACK3);
        creature.OnMeleeAttack();
        creature.ResetAttack(ESkillType.CreatureMeleeAttack);
        LookAtTarget(creature);
    }

    public override void Update(Creature creature)
    {
        Assistant assist = creature as Assistant;

        if (creature.IsLocal())
        {
            creature.DoAttack(ESkillType.CreatureMeleeAttack);

            UpdateComboContinue(assist, ESkillType.CreatureMeleeAttack);
        }

        UpdateComboEnd(assist);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature);

        // The help attack ends here only when the next state is not the follow-on combo state, so
        // chaining keeps it going.
        if (creature.IsHelpAttackState() && NextState != (creature as Assistant).GetNextHelpAttackState(this))
        {
            creature.OnHelpAttackEnd();
        }
    }
}
