/*
 * Combo follow state for an assistant. While the leader is in a help attack, the assistant moves
 * back with physics off and turns toward the leader's move input when combo turning is enabled.
 * Once the help attack ends, it returns to assistant idle.
 */
using UnityEngine;

public class AssistantComboFollowState : CreatureState
{
    public AssistantComboFollowState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);

        creature.SetPhysicsEnable(false);
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = creature as Assistant;
        if (!assistant.GetLeader().IsHelpAttackState())
        {
            creature.SetState(Assistant.ASSISTANT_IDLE_STATE);
        }
        else
        {
            
            // A ComboTurnSpeedRad of 0 or less disables turning, and input with a squared length
            // of 0.1 or less counts as no movement. At 3 rad/s and a 0.02 s frame, the assistant
            // turns 0.06 rad.
            if (GameWorld.GetInstance().ComboTurnSpeedRad > 0 &&
               assistant.GetLeader().InputController.inputInfo.moveDirection.sqrMagnitude > 0.1)
            {
                assistant.TurnAround(assistant.GetLeader().InputController.inputInfo.moveDirection,
                                     Time.deltaTime*GameWorld.GetInstance().ComboTurnSpeedRad);
            }
            MoveBack(assistant, true);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.SetPhysicsEnable(true);
    }
}
