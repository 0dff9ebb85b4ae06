/*
 * Third melee hit of an assistant combo, using ATTACK3. On the local side it runs the attack and
 * records fire input. While the assistant is the current combo unit and inside the skill's check
 * range, it turns with the player's movement input. During a plain help attack it keeps aiming at
 * the target. Every exit while help-attacking ends the help attack.
 */
using UnityEngine;

public class AssistantMeleeAttack3State : CreatureState
{
    public AssistantMeleeAttack3State()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.ATTACK3);
        creature.OnMeleeAttack3();
        creature.ResetAttack(ESkillType.CreatureMeleeAttack3);
        Assistant assistant = (Assistant)creature;
        assistant.UpdateHelpAttackTarget();
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = (Assistant)creature;
        if(creature.IsLocal()) 
        {
            creature.DoAttack(ESkillType.CreatureMeleeAttack3);
            GameUnit target = creature.Target;
            
            if (LocalPlayer.GetInstance().InputController.inputInfo.fire)
            {
                // The flag is only set here, so a press on any frame of this state is remembered.
                assistant.InputFireTriggered = true;
            }
            
            if (assistant.IsCurrentCombo())
            {
                // Turning needs the current AttackCheckRange check and a positive
                // ComboTurnSpeedRad; each frame turns by deltaTime times that speed.
                if (assistant.ShouldDoCheck(assistant.GetSkill(ESkillType.CreatureMeleeAttack3).AttackCheckRange) &&
                    GameWorld.GetInstance().ComboTurnSpeedRad > 0)
                {
                    assistant.TurnAround(LocalPlayer.GetInstance().InputController.inputInfo.moveDirection, Time.deltaTime * GameWorld.GetInstance().ComboTurnSpeedRad);
                }
            }
            
            if (null != target && creature.GetActState() == EActState.HELP_ATTACK)
            {
                assistant.DoAutoTarget(target, ESkillType.CreatureMeleeAttack3, false);
            }
        }
        UpdateComboEnd(assistant);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, null);
        // There is no next-state check here, unlike the first two hits.
        if (creature.IsHelpAttackState())
        {
            creature.OnHelpAttackEnd();
        }
    }
}
