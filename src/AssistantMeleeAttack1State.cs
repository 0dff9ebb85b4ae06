/*
 * First melee hit of an assistant combo. It plays ATTACK1 and picks a help-attack target. On the
 * local side, it runs the attack and checks each frame whether the combo continues.
 */
using UnityEngine;

public class AssistantMeleeAttack1State : CreatureState
{
    public AssistantMeleeAttack1State()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.ATTACK1);
        creature.OnMeleeAttack1();
        creature.ResetAttack(ESkillType.CreatureMeleeAttack1);
        Assistant assistant = (Assistant)creature;
        assistant.UpdateHelpAttackTarget();
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = (Assistant)creature;
        if (creature.IsLocal())
        {
            creature.DoAttack(ESkillType.CreatureMeleeAttack1);
            UpdateComboContinue(assistant, ESkillType.CreatureMeleeAttack1);
        }
        // UpdateComboEnd runs on every side, while the attack and the combo-continue check run
        // only locally.
        UpdateComboEnd(assistant);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, null);
        // Moving into the next help-attack state keeps the help attack going; any other exit ends
        // it.
        if (creature.IsHelpAttackState() && NextState != ((Assistant)creature).GetNextHelpAttackState(this))
        {
            creature.OnHelpAttackEnd();
        }
    }
}
