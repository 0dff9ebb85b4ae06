/*
 * Standard idle state for an assistant. With a target, each Update chooses between following,
 * attacking and chasing. Without one, the assistant turns toward the leader and follows when it
 * falls too far behind. Leader movement switches it to the assistant move state, and equipment HP
 * increase is applied every frame.
 */
using UnityEngine;

public class AssistantIdleState : CreatureState
{

    public AssistantIdleState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.IDLE);
        creature.BeginIdle();
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = creature as Assistant;
        GameUnit target = creature.GetTarget(false);

        if (null != target)
        {
            LookAtTarget(creature, Creature.CreatureIdleRotateSpeed);

            if (!(assistant.GetAnimator().IsInTransition(0)))
            {
                // Following the leader takes priority over attacking unless a focus attack is
                // active.
                if (assistant.GetFollowDistance() > Assistant.mAttackFollowDistance &&
                    assistant.GetActState() != EActState.FOCUS_ATTACK)
                {
                    assistant.StartAssistantFollow();
                    return;
                }

                else if (creature.IsLocal() && creature.IsAttackIntervalTimeOut())
                {
                    // This path runs only locally and after the attack interval. A failed attack
                    // start becomes a chase when the target is inside DETECT_RANGE_SQR, compared
                    // as squared distances.
                    if (!assistant.TryStartAttack())
                    {
                        if (assistant.DistanceToSqr(target) < creature.GetParam(EParamName.DETECT_RANGE_SQR))
                        {
                            assistant.StartCatch();
                        }
                    }
                }
            }
        }
        else
        {
            creature.TurnTo(assistant.GetLeader().GetPosition(), Creature.CreatureIdleRotateSpeed, 1);

            if (assistant.GetFollowDistance() > Assistant.mFollowDistance)
            {
                assistant.StartAssistantFollow();
            }
        }

        // This check is reached after the target logic, except when the early return above was
        // taken.
        if (assistant.GetLeader().InputController.IsMoving())
        {
            assistant.SetState(Assistant.ASSISTANT_MOVE_STATE);
        }

        creature.mEquipments.EquipmentIncreaseHp(creature);
    }
}
